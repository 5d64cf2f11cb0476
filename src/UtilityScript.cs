/*
 * Holds a logging pass-through and a coroutine wait counted in real time, so the wait keeps
 * running while Time.timeScale is zero.
 */
using System.Collections;
using UnityEngine;

public static class UtilityScript
{
    public static void debugLog(string message)
    {
        Debug.Log(message);
    }

    public static IEnumerator WaitForRealSeconds(float time)
    {
        float end = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }
}
