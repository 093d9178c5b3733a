using UnityEngine;

/// <summary>
/// The Google Play twin of GameCenterControl: the same leaderboard and achievement reports over Social.
/// </summary>
public class GooglePlayManager : GameCenterControl
{
    public void StartGooglePlayActivate()
    {
        LogIn();
    }
}
