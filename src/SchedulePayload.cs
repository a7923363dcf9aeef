using System;

/// <summary>
/// One scheduled action of GameTimeScheduler and the runs it has left.
/// </summary>
public class SchedulePayload {
    private Action mAction;
    private int mTimesLeft;
    private float mInterval;
    private float mElapsed;

    public SchedulePayload(Action action, int times, float interval) {
        mAction = action;
        mTimesLeft = times;
        mInterval = interval;
    }

    public bool IsStopped { get { return mTimesLeft <= 0; } }

    public void Stop() {
        mTimesLeft = 0;
    }

    /// <summary>
    /// Runs the action once for each whole interval passed, until no runs are left or it is stopped.
    /// </summary>
    public void Advance(float deltaTime) {
        mElapsed += deltaTime;
        while(mTimesLeft > 0 && mElapsed >= mInterval) {
            mElapsed -= mInterval;
            mTimesLeft--;
            mAction();
        }
    }
}
