/*
 * Yield instruction that waits on real time since startup, so it is unaffected by timeScale.
 */
using UnityEngine;

public class WaitForSecondsRealtime : CustomYieldInstruction
{
    float waitTime;

    public WaitForSecondsRealtime(float time)
    {
        waitTime = Time.realtimeSinceStartup + time;
    }

    public override bool keepWaiting {
        get { return Time.realtimeSinceStartup < waitTime; }
    }

    /// <summary>
    /// Takes an absolute realtimeSinceStartup deadline, not a duration.
    /// </summary>
    public void SetWaitTime(float time)
    {
        waitTime = time;
    }
}
