using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions after intervals of scaled game time. Create makes the one object, kept across
/// scene loads, whose update advances every schedule.
/// </summary>
public static class GameTimeScheduler {
    public enum ScheduleType {
        Normal
    }

    private static GameObject mBridgeObject;
    private static List<SchedulePayload> mPayloads = new List<SchedulePayload>();

    public static void Create() {
        if(mBridgeObject != null) {
            return;
        }
        mBridgeObject = new GameObject(typeof(GameTimeScheduler).Name);
        UnityEngine.Object.DontDestroyOnLoad(mBridgeObject);
        mBridgeObject.AddComponent<GameObjectBridgeBehaviour>().Initialize(Update, null, () => {
            mBridgeObject = null;
            RemoveAll();
        });
    }

    /// <summary>
    /// Runs the action `times` times, one every `interval` seconds. Stop on the payload cancels the
    /// runs still to come.
    /// </summary>
    public static SchedulePayload Schedule(ScheduleType type, Action action, int times, float interval) {
        SchedulePayload payload = new SchedulePayload(action, times, interval);
        mPayloads.Add(payload);
        return payload;
    }

    public static void RemoveAll() {
        foreach(SchedulePayload payload in mPayloads) {
            payload.Stop();
        }
        mPayloads = new List<SchedulePayload>();
    }

    /// <summary>
    /// Works on a copy, since an action may schedule or stop others.
    /// </summary>
    private static void Update(float deltaTime) {
        foreach(SchedulePayload payload in mPayloads.ToArray()) {
            payload.Advance(deltaTime);
        }
        mPayloads.RemoveAll(payload => payload.IsStopped);
    }
}
