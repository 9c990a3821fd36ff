/*
 * Drives the main menu's buttons and checks what they tell the stub services and the engine: scene
 * loads, opened links, quitting, the sequel panel, sound and the leaderboard. Each test starts
 * from Game.Fresh on main, so nothing is stored and no package is installed.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static T Menu<T>() where T : Component => Game.Find<T>("Menu");

    [Fact]
    public void MenuTellsTheAdsAndShowsTheSequelPanelUntilItIsDismissed()
    {
        Game.Fresh("main");
        // Loading main tells the ads bridge the scene name, and the sequel panel shows on a first
        // run.
        Assert.Equal("main", ADS_Show_Controller.Instance.sceneName);
        Assert.NotNull(GameObject.Find("/Menu/TheArchers2"));

        // Once closed, the panel stays hidden after main reloads, while Play is still there.
        Test2.Instance.ClosePanel();
        Assert.Null(GameObject.Find("/Menu/TheArchers2"));
        Game.Load("main");
        Assert.Null(GameObject.Find("/Menu/TheArchers2"));
        Assert.NotNull(GameObject.Find("/Menu/Play"));
    }

    [Fact]
    public void SequelPanelStaysHiddenWhenTheSequelIsInstalled()
    {
        Game.Fresh("main");
        // With the sequel's package marked as installed, the next load of main does not show the
        // panel.
        AndroidJavaObject.installedPackages.Add("com.selnono.TheArchers2");
        Game.Load("main");
        Assert.Null(GameObject.Find("/Menu/TheArchers2"));
    }

    [Fact]
    public void PlayBackAndExit()
    {
        Game.Fresh("main");
        Buttons buttons = Menu<Buttons>();
        // Play loads level1 and Back returns to main, each taking effect one frame later.
        buttons.BtPlay();
        Engine.Frame();
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        buttons.BtBackToMain();
        Engine.Frame();
        Assert.Equal("main", SceneManager.GetActiveScene().name);

        // Exit stops the analytics session and asks the application to quit.
        Menu<Buttons>().BtExit();
        Assert.True(My_GoogleAnalytics.Instance.sessionStopped);
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void LinksOpenTheirPagesAndTheSequelButtonClosesThePanel()
    {
        Game.Fresh("main");
        // Each button's link is read back from Application.openedURL.
        Menu<SocialButton>().bt_MoreApp();
        Assert.Equal("market://search?q=pub:TelmeTor", Application.openedURL);
        Menu<Share>().ShareApp();
        Assert.Equal("https://twitter.com/TelmeTorApps", Application.openedURL);

        // The sequel button opens the sequel's store page and also closes the panel.
        Menu<SocialButton>().TheArchers2();
        Assert.Equal("market://details?id=com.selnono.TheArchers2", Application.openedURL);
        Assert.Null(GameObject.Find("/Menu/TheArchers2"));
    }

    [Fact]
    public void SoundButtonTogglesAndStoresTheChoice()
    {
        Game.Fresh("main");
        SoundBt sound = Game.Find<SoundBt>("/Menu/Sound");
        // Turning sound off swaps the button's sprite to soundOff and mutes the listener. After a
        // reload, isSoundOn holds 1 and the volume stays 0, and pressing again brings the volume
        // back to 1.
        sound.BtSound();
        Engine.Frame();
        Assert.Same(sound.soundOff, sound.GetComponent<Image>().sprite);
        Assert.Equal(0, AudioListener.volume);

        Game.Load("main");
        Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Game.Find<SoundBt>("/Menu/Sound").BtSound();
        Engine.Frame();
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void LeaderboardButtonShowsTheLeaderboard()
    {
        Game.Fresh("main");
        // The stub leaderboard only logs, so the test captures console output around the click and
        // restores the console before asserting.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Menu<My_gp_leaderboard>().Click_ShowLeaderbord();
        Console.SetOut(console);
        Assert.Contains("[leaderboard] shown", log.ToString());
    }
}
