using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SoundTests
{
    [Fact]
    public void SoundButtonTogglesAndStoresTheChoice()
    {
        PlayerPrefs.DeleteAll();
        GameObject button = new GameObject("Sound");
        Image image = button.AddComponent<Image>();
        SoundBt sound = button.AddComponent<SoundBt>();
        sound.soundOn = new Sprite();
        sound.soundOff = new Sprite();

        sound.BtSound();
        Engine.Frame();

        Assert.Same(sound.soundOff, image.sprite);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
    }
}
