// Stand-ins for the outside services (not the services): ads, analytics and the store's leaderboard.
using UnityEngine;

/// <summary>Stand-in for the ad service's bridge: keeps and logs the scene it is told.</summary>
public class ADS_Show_Controller
{
    public static ADS_Show_Controller Instance = new ADS_Show_Controller();
    public string sceneName;

    public void Get_Scene_Name_On_Changet(string name)
    {
        sceneName = name;
        Debug.Log("[ads] scene " + name);
    }
}

/// <summary>Stand-in for the analytics service's bridge: marks and logs the session stopped.</summary>
public class My_GoogleAnalytics
{
    public static My_GoogleAnalytics Instance = new My_GoogleAnalytics();
    public bool sessionStopped;

    public void Button_Stop_Session()
    {
        sessionStopped = true;
        Debug.Log("[analytics] session stopped");
    }
}

/// <summary>Stand-in for the store's leaderboard: keeps and logs the best score submitted.</summary>
public class Leaderboard
{
    public static Leaderboard Instance = new Leaderboard();
    public int submitted;

    public void IncludeScoreInLeaderboard(int score)
    {
        submitted = score;
        Debug.Log("[leaderboard] score submitted: " + score);
    }

    public void ShowLeaderboard() => Debug.Log("[leaderboard] shown, best " + submitted);
}
