/*
 * Button handlers that each open a fixed address with Application.OpenURL, some using the market:
 * store scheme on Android and others using web pages.
 */
using UnityEngine;


public class SocialButton : MonoBehaviour {

    public void bt_MoreApp()
    {
        Application.OpenURL("market://search?q=pub:TelmeTor");
    }

    public void bt_RateApp()
    {
        Debug.Log("------ Click Rate APP -------");
        Application.OpenURL("market://details?id=com.TelmeTor.TheArchers");
       
    }
    public void bt_Facebook()
    {
        Application.OpenURL("https://www.facebook.com/TelmeTorGames");
    }

    public void bt_Twitter()
    {
        Application.OpenURL("https://twitter.com/TelmeTorApps");
    }

    public void bt_Vk()
    {
        Application.OpenURL("https://vk.com/telmetorgames");
    }

    public void bt_G_plus()
    {
        Application.OpenURL("https://plus.google.com/u/1/100000000000000000000/posts");
    }

    public void TheArchers2()
    {
        // Storing 1 under TheArchers2_social keeps Test2 from showing its panel on later menu
        // loads. This handler needs a Test2.Instance in the scene.
        PlayerPrefs.SetInt("TheArchers2_social", 1);
        Test2.Instance.ClosePanel();
        Application.OpenURL("market://details?id=com.selnono.TheArchers2");
    }
}
