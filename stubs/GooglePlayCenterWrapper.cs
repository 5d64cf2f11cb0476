// Stand-in for Google Play Games (GooglePlayCenterWrapper): sign-in happens locally, and each call prints
// what it was asked.
using UnityEngine;

public static class GooglePlayCenterWrapper
{
    internal static bool signedIn;

    public static bool isSignedIn() => signedIn;

    public static void beginSignIn()
    {
        signedIn = true;
        Debug.Log("Play Games: signed in");
    }

    public static void showAcievements() { Debug.Log("Play Games: achievements shown"); }
    public static void showLeaderboard(string id) { Debug.Log("Play Games: leaderboard " + id + " shown"); }
    public static void unlockAchievement(string id) { Debug.Log("Play Games: achievement " + id + " unlocked"); }
}
