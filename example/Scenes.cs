/*
 * Builds the main and level1 scenes in code for Engine, which calls a builder when a pending load
 * takes effect. Each builder creates objects at local positions, adds colliders, renderers and the
 * game's scripts, and fills the scripts' fields. Arrow, effect, dot and rocket templates go
 * through Prefab, which removes them and their children from the scene so only their clones run.
 * Builders run with Engine.loading set, so nothing wakes until Engine wakes the scene objects in
 * creation order once the builder returns.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What each scene holds, in place of the engine's scene files: the objects, names, tags, places,
/// colliders and fields that the scripts look up. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The rocket template of level1, for whoever launches one.</summary>
    public static GameObject rocket;

    /// <summary>
    /// A second Register under the same name replaces the builder; the names must match those
    /// passed to SceneManager.LoadScene.
    /// </summary>
    public static void Register()
    {
        Engine.Register("main", MainMenu);
        Engine.Register("level1", Level1);
    }

    /// <summary>
    /// localPosition is set after SetParent, so x and y count from the parent: rightHand at (0.28,
    /// 0) under Stickman at (-6, -2) sits at world (-5.72, -2). Set before it, SetParent would keep
    /// them as world coordinates.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static BoxCollider2D Box(GameObject owner, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// Engine.Prefab also takes every child out of the scene, so components added after this call
    /// stay on a template that is never woken.
    /// </summary>
    static GameObject Prefab(GameObject template)
    {
        Engine.Prefab(template);
        return template;
    }

    static ParticleSystem Effect(string name) => Prefab(Make(name, 0, 0)).AddComponent<ParticleSystem>();

    static AudioClip[] Sounds(string name) => new[] { new AudioClip { name = name } };

    /// <summary>
    /// Each scene builds its own camera because a load destroys every object of the previous scene.
    /// </summary>
    static void Camera()
    {
        GameObject camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().colors = new[]
        {
            new Color(0.53f, 0.81f, 0.92f), new Color(0.98f, 0.75f, 0.55f), new Color(0.7f, 0.6f, 0.85f),
        };
    }

    static void MainMenu()
    {
        Camera();
        GameObject menu = Make("Menu", 0, 0);
        Test2 test2 = menu.AddComponent<Test2>();
        test2.play = Make("Play", 0, 1, menu);
        test2.exit = Make("Exit", 0, -1, menu);
        test2.info = Make("Info", 2, -1, menu);
        test2.TheArchers2 = Make("TheArchers2", 0, 0, menu);
        menu.AddComponent<Buttons>();
        menu.AddComponent<SocialButton>();
        menu.AddComponent<Share>();
        menu.AddComponent<My_gp_leaderboard>();

        // The Image sits on the same object as SoundBt; the example reads its sprite after each
        // click.
        GameObject sound = test2.sound = Make("Sound", -2, -1, menu);
        sound.AddComponent<Image>();
        SoundBt soundBt = sound.AddComponent<SoundBt>();
        soundBt.soundOn = new Sprite { name = "soundOn" };
        soundBt.soundOff = new Sprite { name = "soundOff" };
    }

    /// <summary>
    /// Prefab comes last so the feathers child leaves the scene with the arrow. Clones of this
    /// template are named name(Clone), as arrow(Clone) and arrow2(Clone), which are the names the
    /// example searches for.
    /// </summary>
    static GameObject Arrow(string name, float mass)
    {
        GameObject arrow = Make(name, 0, 0);
        arrow.AddComponent<Rigidbody2D>().mass = mass;
        Box(arrow, 0.6f, 0.2f, true);
        arrow.AddComponent<SpriteRenderer>();
        Make("feathers", -0.2f, 0, arrow).AddComponent<SpriteRenderer>();
        ArrowController controller = arrow.AddComponent<ArrowController>();
        controller.spr = new Sprite { name = "stuck arrow" };
        controller.isFollowTrajectory = true;
        return Prefab(arrow);
    }

    static void Level1()
    {
        Camera();
        // Made before the other scripts' objects, so GameController's Awake, which clears
        // isPlayerDead and isGameOver, runs before theirs.
        Make("GameController", 0, 0).AddComponent<GameController>();
        GameObject score = Make("Score", 0, 4);
        score.AddComponent<Text>();
        score.AddComponent<ScoreText>();
        Make("ScoreController", 0, 0).AddComponent<ScoreController>();
        GameObject best = Make("Best", 4, 4);
        best.AddComponent<Text>();
        best.AddComponent<BestScoreText>();
        Pause pause = Make("Pause", -6, 4).AddComponent<Pause>();
        pause.pausePanel = Make("PausePanel", 0, 0);
        pause.score = score;
        Make("Reset", 0, -1).AddComponent<Reset>();

        GameObject stickman = Make("Stickman", -6, -2);
        stickman.tag = "Archer";
        Box(stickman, 1, 2, true);
        stickman.AddComponent<LineRenderer>();
        ArcherController archer = stickman.AddComponent<ArcherController>();
        archer.rightHand = Make("rightHand", 0.28f, 0, stickman);
        archer.rightHand.AddComponent<SpriteRenderer>();
        archer.rightHand.AddComponent<ArcherPalmColor>();
        archer.departurePoint = Make("departurePoint", 1.5f, 0, stickman).transform;
        // The hand-held arrow starts inactive, so GameObject.Find and Engine's frames skip it
        // until it is activated.
        archer.arrow = Make("arrow", 1, 0, stickman);
        archer.arrow.AddComponent<SpriteRenderer>();
        archer.arrow.SetActive(false);
        archer.bullets = new[] { Arrow("arrow", 2) };
        archer.minAngle = -20;
        archer.maxAngle = 80;
        archer.arrowSound = Sounds("bow");
        archer.TrajectoryPointPrefeb = Prefab(Make("dot", 0, 0));
        archer.TrajectoryPointPrefeb.AddComponent<SpriteRenderer>();
        archer.showTrajectory = true;
        ArcherHP hp = stickman.AddComponent<ArcherHP>();
        hp.maxHp = hp.hp = 3;
        hp.damage = 1;
        hp.dead = Effect("dead");
        hp.heal_Particle = Effect("heal");
        hp.impactSounds = Sounds("impact");
        // Head and both legs are extra trigger boxes tagged Archer under the stickman. The head
        // carries damage 2 and a headshot effect, the legs 0.5 and none. All three share the
        // body's impact sounds array.
        foreach ((string name, float x, float y) in new[] { ("head", 0f, 1.3f), ("leg", -0.3f, -1.3f), ("leg2", 0.3f, -1.3f) })
        {
            GameObject part = Make(name, x, y, stickman);
            part.tag = "Archer";
            Box(part, 0.5f, 0.5f, true);
            ArcherCritPoint crit = part.AddComponent<ArcherCritPoint>();
            crit.damage = name == "head" ? 2 : 0.5f;
            crit.impactSounds = hp.impactSounds;
            crit.headshot = name == "head" ? Effect("headshot") : null;
        }

        GameObject enemyObject = Make("Enemy", 6, -1);
        enemyObject.tag = "Enemy";
        // The enemy's box, like the rocket's, is not a trigger.
        Box(enemyObject, 1, 2, false);
        enemyObject.AddComponent<LineRenderer>();
        MainEnemy enemy = enemyObject.AddComponent<MainEnemy>();
        enemy.shotDelay = 2;
        enemy.target = stickman.transform;
        enemy.bullet = Arrow("arrow2", 3.9f);
        // The enemy's arrow and departure point lie at negative x, toward the archer at x = -6.
        enemy.arrow = Make("arrow", -1, 0, enemyObject);
        enemy.arrow.SetActive(false);
        enemy.rightHand = Make("rightHand", 0, 0, enemyObject);
        enemy.departurePoint = Make("departurePoint", -1.5f, 0, enemyObject).transform;
        enemy.isLeftSide = false;
        enemy.arrowSound = Sounds("bow");

        // Ground and Water share y = -3.5; the 4-wide water covers x from -2 to 2 inside the
        // 40-wide ground.
        GameObject ground = Make("Ground", 0, -3.5f);
        ground.tag = "Ground";
        Box(ground, 40, 1, true);
        GameObject water = Make("Water", 0, -3.5f);
        Box(water, 4, 1, true);
        Water splash = water.AddComponent<Water>();
        splash.splash = Effect("splash");
        splash.splashSounds = Sounds("splash");
        GameObject waves = Make("waves", 0, -3.2f);
        waves.AddComponent<MeshRenderer>();
        Waves_test scroll = waves.AddComponent<Waves_test>();
        scroll.SLayerName = "Water";
        scroll.speed = 0.5f;

        // The static rocket field is replaced on each level1 load and holds a template outside the
        // scene, so it never runs itself.
        rocket = Prefab(Make("rocket", 0, 0));
        rocket.AddComponent<Rigidbody2D>();
        Box(rocket, 0.5f, 0.5f, false);
        rocket.AddComponent<RocketController>().explosion = Effect("explosion");
    }
}
