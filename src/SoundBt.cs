 /*
  * Drives the sound toggle button. Awake loads the stored flag, creating it as 0 if missing.
  * Update applies the flag every frame to the button sprite and the global AudioListener volume.
  * BtSound flips the flag and saves it.
  */
 using UnityEngine;
using UnityEngine.UI;

public class SoundBt : MonoBehaviour {
    public Sprite soundOn;
    public Sprite soundOff;
    /// <summary>
    /// 1 means sound off and 0 means on, stored under the key isSoundOn. A missing key defaults to 0.
    /// </summary>
    private int isSoundOff;
    private Image img;

    void Awake()
    {
        img = GetComponent<Image>();
        if (!PlayerPrefs.HasKey("isSoundOn"))
        {
            PlayerPrefs.SetInt("isSoundOn", 0);
        }
        isSoundOff = PlayerPrefs.GetInt("isSoundOn");
    }

	/// <summary>
	/// Because the flag is applied every frame, a BtSound press shows and sounds its effect from
	/// the next frame.
	/// </summary>
	void Update()
    {
        if(isSoundOff == 0)
        {
            img.sprite = soundOn;
            AudioListener.volume = 1;
        }
        else
        {
            img.sprite = soundOff;
            AudioListener.volume = 0;
        }
    }

    public void BtSound()
    {
        if (isSoundOff == 0)
        {
            isSoundOff = 1;
        }
        else
        {
            isSoundOff = 0;
        }
        // Saved at once, so the choice survives a restart without an explicit PlayerPrefs.Save
        // call here.
        PlayerPrefs.SetInt("isSoundOn", isSoundOff);
    }
}
