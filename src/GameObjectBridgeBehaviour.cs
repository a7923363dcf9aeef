/*
 * Forwards Unity's Update, FixedUpdate and OnDestroy messages to delegates supplied through
 * Initialize, passing the frame or fixed time step; until Initialize runs, or for a null handler,
 * the message does nothing.
 */
using System;
using UnityEngine;

public class GameObjectBridgeBehaviour : MonoBehaviour {
    private Action<float> mUpdateHandler;
    private Action<float> mFixedUpdateHandler;
    private Action mDestroyHandler;

    public void Initialize(Action<float> updateHandler, Action<float> fixedUpdateHandler, Action destroyHandler) {
        mUpdateHandler = updateHandler;
        mFixedUpdateHandler = fixedUpdateHandler;
        mDestroyHandler = destroyHandler;
    }

    void Update() {
        if(mUpdateHandler != null) {
            mUpdateHandler(Time.deltaTime);
        }
    }

    void FixedUpdate() {
        if(mFixedUpdateHandler != null) {
            mFixedUpdateHandler(Time.fixedDeltaTime);
        }
    }

    void OnDestroy() {
        if(mDestroyHandler != null) {
            mDestroyHandler();
        }
    }
}
