/*
 * Resets the static score on each Awake and loads bestScore from PlayerPrefs, writing 0 under the
 * key on first run. Once GameController.isPlayerDead turns true, Update runs its check a single
 * time. A score higher than the best is saved as the new best and, when above zero, passed to
 * Leaderboard.Instance.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {
    public static int score;
    public static int bestScore;
    private bool isScoreCalculated;

	// Use this for initialization
	void Awake () {
        isScoreCalculated = false;
        score = 0;
        if (!PlayerPrefs.HasKey("bestScore"))
        {
            PlayerPrefs.SetInt("bestScore", 0);
        }
        bestScore = PlayerPrefs.GetInt("bestScore");
    }
	
	// Update is called once per frame
	void Update () {
        if(GameController.isPlayerDead && !isScoreCalculated)
        {
            // Set before the comparison, so later frames of the same death never save or submit
            // again.
            isScoreCalculated = true;
            if(score > bestScore)
            {
                bestScore = score;
                PlayerPrefs.SetInt("bestScore", bestScore);
                if(bestScore > 0)
                {
                    Leaderboard.Instance.IncludeScoreInLeaderboard(bestScore);               
                }
            }
        }
	}
}
