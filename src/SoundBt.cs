 using UnityEngine;
using UnityEngine.UI;

public class SoundBt : MonoBehaviour {
    public Sprite soundOn;
    public Sprite soundOff;
    /// <summary>
    /// 0 means sound on and 1 means off. A missing key defaults to 0.
    /// </summary>
    private int isSoundOn;
    private Image img;

    void Awake()
    {
        img = GetComponent<Image>();
        if (!PlayerPrefs.HasKey("isSoundOn"))
        {
            PlayerPrefs.SetInt("isSoundOn", 0);
        }
        isSoundOn = PlayerPrefs.GetInt("isSoundOn");
    }

	/// <summary>
	/// Applied every frame, so the sprite and global volume always match the stored flag.
	/// </summary>
	void Update()
    {
        if(isSoundOn == 0)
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
        if (isSoundOn == 0)
        {
            isSoundOn = 1;
        }
        else
        {
            isSoundOn = 0;
        }
        PlayerPrefs.SetInt("isSoundOn", isSoundOn);
    }
}
