/*
 * Reports scores and depth achievements through Unity's Social API and opens its leaderboard UI.
 * Start authenticates the local user and records the result in authenticated, then fills a table
 * that maps depth thresholds to achievement IDs. The reporting methods do not check authenticated.
 * GetAchievement_Depth relies on that table, so before Start has run it reports nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCenterLogic : MonoSingleton<GameCenterLogic>
{

    /// <summary>
    /// Maps a depth threshold to an achievement ID; Start fills it in ascending order from 500 to
    /// 3000 in steps of 500.
    /// </summary>
    private Dictionary<int, string> achievements = new Dictionary<int, string>();

    public bool authenticated;
    private bool _hasFriends;
    private bool _hasLeaderboardData;
    private bool _hasAchievementData;

	// Use this for initialization
	void Start ()
    {
        Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    authenticated = true;
                }
                else
                {
                    authenticated = false;
                }
            }
        ); 

        achievements = new Dictionary<int, string>();
        achievements.Add(500, "achievement_depth_500");
        achievements.Add(1000, "achievement_depth_1000");
        achievements.Add(1500, "achievement_depth_1500");
        achievements.Add(2000, "achievement_depth_2000");
        achievements.Add(2500, "achievement_depth_2500");
        achievements.Add(3000, "achievement_depth_3000");
	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
  
    public override void Release()
    {
        
    }

    private void OnPlayerAuthenticated()
    {
    }

    public void PostScore(int score)
    {
        // Sends the score to the maximumDepth leaderboard; with a null callback, the result is not
        // observed.
        Social.Active.ReportScore(score, "maximumDepth", null);
        
    }

    public void PostLavaExplosionTimes(int times)
    {
        MyDebug.Debug.Log("PostLavaExplosionTimes<<<<" + times);
        Social.Active.ReportScore(times, "detonateLava", null);

    }

	public void ShowLeaderBoard()
	{
		Social.Active.ShowLeaderboardUI ();
	}

    public void GetAchievement_Depth(int depth)
    {

        // The keys are copied into a list so they can be indexed from the end, in the dictionary's
        // enumeration order.
        var keys = new List<int>();
        foreach (var key in achievements.Keys)
        {
            keys.Add(key);
        }
        // Walks thresholds from the last inserted key down and reports only the first one the
        // depth reaches; with keys inserted ascending, depth 1200 reports the 1000
        // achievement, and exactly 1000 reports 1000.
        for (int i = keys.Count - 1; i >= 0; i--)
        {
            int achiDepth = keys[i];
            if (depth >= achiDepth)
            {
                MyDebug.Debug.Log(achievements[achiDepth] + "<<<achievements[achiDepth]");
                // A progress of 100 marks the achievement as fully completed.
                Social.Active.ReportProgress(achievements[achiDepth], 100, null);
                break;
            }
        }
    }
}
