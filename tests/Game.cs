using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes and plays the engine's part for the tests.</summary>
static class Game
{
    /// <summary>A first run: nothing stored, no package installed, the services told nothing.</summary>
    public static void Fresh(string scene)
    {
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.installedPackages.Clear();
        ADS_Show_Controller.Instance = new ADS_Show_Controller();
        My_GoogleAnalytics.Instance = new My_GoogleAnalytics();
        Leaderboard.Instance = new Leaderboard();
        Application.isQuitting = false;
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        Load(scene);
    }

    public static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static T Find<T>(string path) where T : Component => GameObject.Find(path)?.GetComponent<T>();

    public static bool Until(Func<bool> done, int most = 3000)
    {
        for (int count = 0; count < most && !done(); count++)
            Engine.Frame();
        return done();
    }

    /// <summary>Sends a mouse message to the object with the mouse over a world point.</summary>
    public static void Mouse(GameObject pressed, string message, float x, float y)
    {
        Input.mousePosition = new Vector3(640 + x * 72, 360 + y * 72, 0);
        pressed.SendMessage(message);
    }

    /// <summary>A clone of an arrow template, flying from a point.</summary>
    public static Rigidbody2D Shoot(GameObject template, float x, float y, float vx, float vy)
    {
        Rigidbody2D arrow = UnityEngine.Object.Instantiate(template, new Vector3(x, y, 0), Quaternion.identity).GetComponent<Rigidbody2D>();
        arrow.velocity = new Vector2(vx, vy);
        return arrow;
    }

    public static GameObject PlayerArrow => Find<ArcherController>("Stickman").bullets[0];
    public static GameObject EnemyArrow => Find<MainEnemy>("Enemy").bullet;
    public static int Count(string name) => Engine.Running.OfType<Transform>().Count(t => t.gameObject.name == name);
}
