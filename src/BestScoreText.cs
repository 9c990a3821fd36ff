/*
 * Shows the stored best score once at Start, e.g. "best: 7", and does not refresh it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreText : MonoBehaviour {
    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        text.text = "best: " + ScoreController.bestScore;
	}
}
