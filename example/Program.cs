using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads the scenes, sends the player's touches and clicks, runs the frames,
/// and prints what the scripts do with them.
/// </summary>
public static class Program
{
    static void Say(string line) => Console.WriteLine("> " + line);

    /// <summary>
    /// Gives null when no active object matches the path or when the object has no T.
    /// </summary>
    static T Find<T>(string path) where T : Component => GameObject.Find(path)?.GetComponent<T>();

    /// <summary>Where a world point lies on the 1280 x 720 screen.</summary>
    static Vector3 Pixel(Vector3 world) => (world - Camera.main.transform.position) * 72 + new Vector3(640, 360, 0);

    /// <summary>
    /// done is checked before each frame, so a condition that already holds runs no frame and
    /// returns 0. A condition still false after most frames returns most.
    /// </summary>
    static int FramesUntil(Func<bool> done, int most)
    {
        int count = 0;
        for (; count < most && !done(); count++)
            Engine.Frame();
        return count;
    }

    public static void Main()
    {
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        // LoadScene only marks the scene pending; the next Frame builds it and runs Awake, Start
        // and the first updates.
        SceneManager.LoadScene("main");
        Engine.Frame();
        Say($"scene {SceneManager.GetActiveScene().name}: ads told '{ADS_Show_Controller.Instance.sceneName}', sequel panel shown: {GameObject.Find("/Menu/TheArchers2") != null}");

        SoundBt sound = Find<SoundBt>("/Menu/Sound");
        for (int click = 0; click < 2; click++)
        {
            sound.BtSound();
            Engine.Frame();
            Say($"sound button: sprite {sound.GetComponent<Image>().sprite.name}, volume {AudioListener.volume}, stored isSoundOn {PlayerPrefs.GetInt("isSoundOn")}");
        }
        GameObject menu = GameObject.Find("Menu");
        menu.GetComponent<My_gp_leaderboard>().Click_ShowLeaderbord();
        menu.GetComponent<SocialButton>().bt_Facebook();
        menu.GetComponent<SocialButton>().bt_MoreApp();
        Test2.Instance.ClosePanel();
        Say($"sequel panel closed: shown {GameObject.Find("/Menu/TheArchers2") != null}");

        menu.GetComponent<Buttons>().BtPlay();
        Engine.Frame();
        ArcherHP archerHP = Find<ArcherHP>("Stickman");
        Say($"scene {SceneManager.GetActiveScene().name}: background {Camera.main.backgroundColor}, palm {Find<SpriteRenderer>("/Stickman/rightHand").color}");

        GameObject stickman = archerHP.gameObject;
        // With level1's camera at the origin, the archer at (-6, -2) maps to pixel (208, 216, 0).
        Vector3 press = Pixel(stickman.transform.position);
        Input.mousePosition = press;
        stickman.SendMessage("OnMouseDown");
        for (int step = 1; step <= 4; step++)
        {
            // Each step moves the pointer 27 px left and 20 px down, ending at (100, 136, 0), with
            // a frame after each drag.
            Input.mousePosition = press - new Vector3(step * 27, step * 20, 0);
            stickman.SendMessage("OnMouseDrag");
            Engine.Frame();
        }
        Transform hand = Find<Transform>("/Stickman/rightHand");
        // dots[9] needs at least ten active dot clones; the list keeps scene order.
        var dots = Engine.Running.OfType<SpriteRenderer>().Where(r => r.gameObject.name == "dot(Clone)").ToList();
        Say($"aiming: archer at {stickman.transform.rotation.eulerAngles.z:0.0} degrees, hand at {hand.localPosition.x:0.00}, "
            + $"{dots.Count(d => d.enabled)} trajectory points shown, the first at {dots[0].transform.position}, the tenth at {dots[9].transform.position}");
        stickman.SendMessage("OnMouseUp");
        Say($"released: sound '{AudioSource.lastPlayed.name}', hand back at {hand.localPosition.x:0.00}, {dots.Count(d => d.enabled)} trajectory points shown");
        Transform flying = GameObject.Find("arrow(Clone)").transform;
        // 50 frames of 0.02 s at timeScale 1 make one second of game time.
        Engine.Frames(50);
        Say($"the arrow flies: one second later at {flying.position}");
        // The rooted path matches only once an arrow(Clone) has become a direct child of Enemy;
        // 300 frames are six seconds.
        int frames = FramesUntil(() => GameObject.Find("/Enemy/arrow(Clone)") != null, 300);
        Say($"after {frames} frames the arrow sticks in: {GameObject.Find("arrow(Clone)")?.transform.parent?.gameObject.name}; score {ScoreController.score}");

        FramesUntil(() => GameObject.Find("arrow2(Clone)") != null, 300);
        Transform enemyArrow = GameObject.Find("arrow2(Clone)").transform;
        Say($"the enemy shoots: its arrow at {enemyArrow.position}");
        Pause pause = Find<Pause>("Pause");
        pause.BtPause();
        // At timeScale 0, Engine.Frame skips FixedUpdate and physics and sets deltaTime to 0,
        // which the printed position checks.
        Engine.Frames(50);
        Say($"paused (timeScale {Time.timeScale}, panel shown {GameObject.Find("PausePanel") != null}); 50 frames later its arrow is still at {enemyArrow.position}");
        pause.BtPause();

        float hp = archerHP.hp;
        bool healed = false;
        // hp is re-read right after doHeal so the heal is not reported as a hit on the next frame;
        // 6000 frames are 120 seconds of game time.
        FramesUntil(() =>
        {
            if (archerHP.hp != hp)
            {
                hp = archerHP.hp;
                Say($"hit: hp {hp}");
                if (!healed && hp > 0 && GameObject.Find("/Stickman/arrow2(Clone)") != null)
                {
                    archerHP.doHeal();
                    healed = true;
                    hp = archerHP.hp;
                    Say($"doHeal: hp {hp}, stuck arrow removed {GameObject.Find("/Stickman/arrow2(Clone)") == null}");
                }
            }
            return GameController.isGameOver;
        }, 6000);
        Engine.Frame();
        Say($"game over: archer gone {GameObject.Find("Stickman") == null}, score text '{Find<Text>("Score").text}', best text '{Find<Text>("Best").text}', best stored {PlayerPrefs.GetInt("bestScore")}, leaderboard holds {Leaderboard.Instance.submitted}");

        pause.BtMenu();
        Engine.Frame();
        Say($"menu from the pause panel: scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}");
        GameObject.Find("Menu").GetComponent<Buttons>().BtExit();
        Say($"exit: analytics session stopped {My_GoogleAnalytics.Instance.sessionStopped}, quitting {Application.isQuitting}");
    }
}
