/*
 * Wraps Unity's Social API for sign-in, the leaderboard, score reports and achievements. LogIn
 * only authenticates when no user is signed in, and it runs its callback only if sign-in succeeds.
 * So the leaderboard and achievement screens check authentication first: they open directly, or
 * they pass their own Show call to LogIn to run after sign-in. Both score-based and challenge
 * achievements go through AchievementCheck, which maps fixed numbers to achievement IDs.
 */
using UnityEngine;

public class GameCenterControl : MonoBehaviour
{
    private int highScore;
    string leader_board_id = "LEADERBOARD_ID";

    public void LogIn(System.Action signedIn = null)
    {
        // If the user is already signed in, nothing happens and signedIn is never called.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(
            (bool success) =>
            {
                Debug.Log(" - Social:SingIn= " + success);
                if (success && signedIn != null)
                {
                    signedIn();
                }
            });
        }
    }

    public void LeaderBoardOpen()
    {
        // Authenticate reports its result through a callback, so a user not yet signed in sees
        // the leaderboard once the sign-in succeeds.
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            LogIn(Social.ShowLeaderboardUI);
        }
    }

    public void HighScoreReport(int score)
    {
        // The report's result is ignored, so a failed upload is neither retried nor logged.
        Social.ReportScore(score, leader_board_id, (bool success) => {
        });
    }

    public void ShowAchievement()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            LogIn(Social.ShowAchievementsUI);
        }
    }

    /// <summary>
    /// Only the highest tier reached is reported. For example, a score of 600 reports tier 100, and
    /// a score below 50 reports nothing.
    /// </summary>
    public void EndelssAchievementSet(int score)
    {
        if(score >= 1000)
        {
            AchievementCheck(200);
        }
        else if(score >= 500)
        {
            AchievementCheck(100);
        }
        else if(score >= 200)
        {
            AchievementCheck(50);
        }
        else if(score >= 100)
        {
            AchievementCheck(10);
        }
        else if(score >= 50)
        {
            AchievementCheck(1);
        }
    }

    public void ChallengeAchievementSet(int num)
    {
        AchievementCheck(num);
    }

    /// <summary>
    /// A progress of 100 marks the achievement complete. Any num other than 1, 10, 50, 100, 200 or
    /// 300 is ignored.
    /// </summary>
    public void AchievementCheck(int num)
    {
        if (num == 1)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_1", 100, AchievementSetCallback);
        }
        else if(num == 10)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_2", 100, AchievementSetCallback);
        }
        else if(num == 50)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_3", 100, AchievementSetCallback);
        }
        else if (num == 100)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_4", 100, AchievementSetCallback);
        }
        else if (num == 200)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_5", 100, AchievementSetCallback);
        }
        else if (num == 300)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_6", 100, AchievementSetCallback);
        }
    }

    void AchievementSetCallback(bool result)
    {
    }
}
