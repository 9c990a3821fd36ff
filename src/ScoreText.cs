using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {
    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        text.text = string.Empty + ScoreController.score;

    }
	
	// Update is called once per frame
	void Update () {
        // Shows a bare number while playing and a labelled score after game over.
        if (GameController.isGameOver == false)
        {
            text.text = string.Empty + ScoreController.score;
        }
        else
        {
            text.text = "score: " + ScoreController.score;
        }
	}
}
