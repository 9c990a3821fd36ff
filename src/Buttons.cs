/*
 * UI button handlers. Two of them load the level1 and main scenes by name, and exit calls
 * My_GoogleAnalytics.Instance.Button_Stop_Session before quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{

    public void BtPlay()
    {
        SceneManager.LoadScene("level1");
    }

    public void BtExit()
    {
        My_GoogleAnalytics.Instance.Button_Stop_Session();
        Application.Quit();
    }

    public void BtBackToMain()
    {
        SceneManager.LoadScene("main");
    }
}
