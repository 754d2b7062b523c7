// Stand-in for the sign-in and achievements service (GameServices): sign-in when the player asks, scores and achievements recorded while signed in, UI calls recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AchievementNames { ClearChapter1, ClearChapter2, ClearChapter3, ClearChapter4, ClearChapter5, ClearChapter6, ClearChapter7 }

public enum LeaderboardNames { BestScore }

public enum GameServicesError { Success, NotLoggedIn }

public class GameServices
{
    private static GameServices s_Instance;

    public static GameServices Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameServices();
                Engine.Resetting += () => s_Instance = new GameServices();
            }
            return s_Instance;
        }
    }

    private bool m_LoggedIn;

    /// <summary>Host: scores and achievements the service accepted, and the UI it was asked to show ("Leaderboards", "Achievements").</summary>
    public readonly List<KeyValuePair<LeaderboardNames, long>> SubmittedScores = new List<KeyValuePair<LeaderboardNames, long>>();
    public readonly List<AchievementNames> SubmittedAchievements = new List<AchievementNames>();
    public readonly List<string> ShownUI = new List<string>();

    public bool IsLoggedIn() { return m_LoggedIn; }

    /// <summary>The player's sign-in: it succeeds while the device reaches the network.</summary>
    public void LogIn(Action<bool> completeMethod = null)
    {
        m_LoggedIn = Application.internetReachability != NetworkReachability.NotReachable;
        completeMethod?.Invoke(m_LoggedIn);
    }

    public void ShowLeaderboadsUI() { ShownUI.Add("Leaderboards"); }

    public void ShowAchievementsUI() { ShownUI.Add("Achievements"); }

    public void SubmitScore(long score, LeaderboardNames leaderboardName, Action<bool, GameServicesError> completeMethod = null)
    {
        if (m_LoggedIn) SubmittedScores.Add(new KeyValuePair<LeaderboardNames, long>(leaderboardName, score));
        completeMethod?.Invoke(m_LoggedIn, m_LoggedIn ? GameServicesError.Success : GameServicesError.NotLoggedIn);
    }

    public void SubmitAchievement(AchievementNames achievementName, Action<bool, GameServicesError> completeMethod = null)
    {
        if (m_LoggedIn) SubmittedAchievements.Add(achievementName);
        completeMethod?.Invoke(m_LoggedIn, m_LoggedIn ? GameServicesError.Success : GameServicesError.NotLoggedIn);
    }
}
