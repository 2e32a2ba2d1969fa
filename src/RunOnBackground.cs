using System;
using System.Collections;
using UnityEngine;

public static class RunOnBackground
{
    /// <summary>
    /// Waits in real time, so it also ends while Time.timeScale is 0, then calls then.
    /// </summary>
    public static IEnumerator WaitForRealTime(float seconds, Action then)
    {
        yield return new WaitForSecondsRealtime(seconds);
        then();
    }
}
