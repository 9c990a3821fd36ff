/*
 * Pauses and resumes by switching Time.timeScale between 1 and 0. Each switch swaps the pause
 * panel with the score display and keeps the static isPause in step. Losing application focus
 * while the game is running also pauses it. Awake sets timeScale back to 1, so a scene loaded
 * while paused starts running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {
    public GameObject pausePanel;
    public GameObject score;
    public static bool isPause;

    void Awake()
    {
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start ()
    {
        score.SetActive(true);
        pausePanel.SetActive(false);
        isPause = false;
    }
	
	public void BtPause () {
	    // The choice rests on timeScale being exactly 1; any other value counts as paused and is
	    // resumed to 1.
	    if(Time.timeScale == 1)
        {
            Time.timeScale = 0;
            isPause = true;
            pausePanel.SetActive(true);
            score.SetActive(false);
        }
         else
        {
            Time.timeScale = 1;
            isPause = false;
            pausePanel.SetActive(false);
            score.SetActive(true);
        }
    }

    public void BtReplay()
    {
        SceneManager.LoadScene("level1");
    }

    public void BtMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("main");
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Only pauses; regaining focus leaves the game paused until the button is pressed.
        if(!hasFocus && Time.timeScale == 1)
        {
            BtPause();
        }
    }
}
