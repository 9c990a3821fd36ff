/*
 * Button handler that logs the click and asks Leaderboard.Instance to show its leaderboard.
 */
using UnityEngine;

public class My_gp_leaderboard : MonoBehaviour {

    public void Click_ShowLeaderbord() {
        Debug.Log("------------ Click leaderbord button");
        Leaderboard.Instance.ShowLeaderboard();
    }
}
