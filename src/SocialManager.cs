using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public enum eLeaderboard
{
    MaxCombo = 0,
    MultiplayerWins,
    PoliceLevel
}

public enum eAchievement
{
    Wheely3Sec = 0,
    Wheely5Sec,
    Wheely10Sec,
    Combo3,
    Combo5,
    Combo10
}

/// <summary>
/// Thin facade in CoreManager's style: sharing is forwarded to the network's adapter, and with no
/// adapter it logs. Leaderboard scores (the best per board) and achievement progress are kept in
/// PlayerPrefs, and ShowLeaderboards shows what was submitted.
/// </summary>
public class SocialManager
{
    private ISocialAdapter facebookAdapter;

    public SocialManager(ISocialAdapter facebookAdapter)
    {
        this.facebookAdapter = facebookAdapter;
    }

    /// <summary>
    /// Keeps the best score submitted to each leaderboard.
    /// </summary>
    public void SubmitScore(eLeaderboard leaderboard, long score)
    {
        if (score > GetBestScore(leaderboard))
        {
            PlayerPrefs.SetString("Leaderboard_" + leaderboard, score.ToString(CultureInfo.InvariantCulture));
        }
    }

    private long GetBestScore(eLeaderboard leaderboard)
    {
        long score;
        if (long.TryParse(PlayerPrefs.GetString("Leaderboard_" + leaderboard, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
            return score;
        return 0;
    }

    /// <summary>
    /// Progress runs 0 to 100; the highest reported is kept.
    /// </summary>
    public void ReportAchievement(eAchievement achievement, float progress)
    {
        if (progress > PlayerPrefs.GetFloat("Achievement_" + achievement, 0f))
        {
            PlayerPrefs.SetFloat("Achievement_" + achievement, progress);
        }
    }

    public void ShowLeaderboards()
    {
        foreach (eLeaderboard leaderboard in System.Enum.GetValues(typeof(eLeaderboard)))
        {
            Debug.Log("Leaderboard " + leaderboard + ": " + GetBestScore(leaderboard));
        }
    }

    public void Share(eSocialAdapter adapter, Dictionary<string, string> pars)
    {
        ISocialAdapter socialAdapter = adapter == eSocialAdapter.Facebook ? facebookAdapter : null;
        if (socialAdapter != null)
        {
            socialAdapter.Share(pars);
        }
        else
        {
            Debug.Log("There is no socialAdapter attached!");
        }
    }
}
