/*
 * Controls the main menu through a single static Instance. Start reports the main scene to
 * ADS_Show_Controller, decides whether to show the TheArchers2 panel, sets TestSave.isTest and
 * enables the four menu buttons. The panel appears only when no launch intent is found for its
 * package and the TheArchers2_social key is 0 or missing. ClosePanel and the SocialButton link
 * both set that key to 1, so the panel stays hidden on later menu loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test2 : MonoBehaviour
{
    public static Test2 Instance;

    public GameObject play;
    public GameObject exit;
    public GameObject info;
    public GameObject sound;

    public GameObject TheArchers2;

    void Awake()
    {
        // Unity's null check treats a destroyed instance as missing, so a later menu object can
        // take over after the first one is gone; a second live copy destroys its own object.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        ADS_Show_Controller.Instance.Get_Scene_Name_On_Changet("main");
        IsActive_TheArchers2();

        TestSave.isTest = true ;
        play.SetActive(true);
        exit.SetActive(true);
        info.SetActive(true);
        sound.SetActive(true);
    }

    /// <summary>
    /// Called from SocialButton as well as from the panel, so it must leave the menu buttons
    /// enabled and the key stored either way.
    /// </summary>
    public void ClosePanel()
    {
        TestSave.isTest= true;
        play.SetActive(true);
        exit.SetActive(true);
        info.SetActive(true);
        sound.SetActive(true);

        PlayerPrefs.SetInt("TheArchers2_social", 1);
        TheArchers2.SetActive(false);
    }

    private void IsActive_TheArchers2()
    {
        if (IsAppInstalled("com.selnono.TheArchers2") == true)
        {

            PlayerPrefs.SetInt("TheArchers2_social", 1);
            TheArchers2.SetActive(false);
        }
        else
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the panel shows on first run.
            if (PlayerPrefs.GetInt("TheArchers2_social") == 0)
            {
                TheArchers2.SetActive(true);
            }
            else
            {
                TheArchers2.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Asks the Android PackageManager for a launch intent for bundleID through the Java bridge,
    /// treating a non-null intent as installed.
    /// </summary>
    private bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        // A Java exception is logged and leaves launchIntent null, so the method then reports
        // false.
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null)
            return false;
        return true;
    }
}
