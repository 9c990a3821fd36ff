/*
 * Plays the level1 scene frame by frame and checks the archer's aim and shot, arrows sticking and
 * scoring, the enemy's firing, hit points and death, game over and the best score, pause and
 * focus, and the water, rocket and wave effects. Each test starts from Game.Fresh, which clears
 * stored prefs and the service stubs, sets the time scale back to 1, seeds Random with 7 and loads
 * the scene. Mouse input goes through Game.Mouse in world units, which become pixels at 72 a unit
 * around the centre of the 1280 x 720 screen. Time moves only through Engine.Frame, Engine.Frames
 * and Game.Until, which polls a condition up to a frame limit. The tests share static state such
 * as ScoreController.score and the GameController flags, and Game.cs turns parallel runs off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looked up by name on each use, so after a reload it finds the new archer.
    /// </summary>
    static GameObject Stickman => GameObject.Find("Stickman");

    [Fact]
    public void BackgroundIsOneOfTheCamerasColoursAndThePalmMatchesIt()
    {
        Game.Fresh("level1");
        // The camera's background must be one of CameraController's colors, and the right hand's
        // sprite must be tinted the same colour.
        Assert.Contains(Camera.main.backgroundColor, Game.Find<CameraController>("Main Camera").colors);
        Assert.Equal(Camera.main.backgroundColor, Game.Find<SpriteRenderer>("/Stickman/rightHand").color);
    }

    [Fact]
    public void DragBackAndReleaseFiresTheArrowWithThePreviewShownWhileAiming()
    {
        Game.Fresh("level1");
        // Pressing at (-6, -2) and dragging to (-7.5, -3.5) pulls back 1.5 on each axis. That is a
        // pull of 2.12 units at 45 degrees, and the archer's rotation is expected to match that
        // angle.
        Game.Mouse(Stickman, "OnMouseDown", -6, -2);
        Game.Mouse(Stickman, "OnMouseDrag", -7.5f, -3.5f);
        Engine.Frame();
        Assert.Equal(45, Stickman.transform.rotation.eulerAngles.z, 2);
        // Preview dots are found by their clone name, and 30 of them are shown while aiming.
        SpriteRenderer[] dots = Engine.Running.OfType<SpriteRenderer>().Where(r => r.gameObject.name == "dot(Clone)").ToArray();
        Assert.Equal(30, dots.Count(d => d.enabled));

        Game.Mouse(Stickman, "OnMouseUp", -7.5f, -3.5f);
        Rigidbody2D arrow = Game.Find<Rigidbody2D>("arrow(Clone)");
        // 2.12 units of drag: a force of 2.12 x 2.12 x 320 on a mass of 2, for one step.
        Assert.Equal(14.4f, arrow.velocity.magnitude, 2);
        // Equal x and y components mean the arrow leaves along 45 degrees.
        Assert.Equal(arrow.velocity.x, arrow.velocity.y, 3);
        // The bow sound is checked through the stub's lastPlayed, which records the clip instead
        // of playing it.
        Assert.Equal("bow", AudioSource.lastPlayed.name);
        Assert.DoesNotContain(dots, d => d.enabled);
        // The preview's tenth point, one second on, lies where the arrow is then, within a step's error.
        Vector3 tenth = dots[9].transform.position;
        // Fifty frames make the one second if each frame runs one 0.02 s step, the same step the
        // velocity check above assumes.
        Engine.Frames(50);
        Assert.True(Vector2.Distance(tenth, arrow.transform.position) < 0.2f);
    }

    [Fact]
    public void AimKeepsItsLastRotationOutsideTheBoundsAndCapsThePowerAtFourUnits()
    {
        Game.Fresh("level1");
        Game.Mouse(Stickman, "OnMouseDown", -6, -2);
        // This drag aims at 45 degrees. The next one, to (-16, 8), is outside the bounds, so the
        // rotation stays at 45 while the pull keeps growing.
        Game.Mouse(Stickman, "OnMouseDrag", -7, -3);
        Game.Mouse(Stickman, "OnMouseDrag", -16, 8);
        Assert.Equal(45, Stickman.transform.rotation.eulerAngles.z, 2);
        // While the bow is drawn, the hand sits 1280/900 (about 1.42) left of its rest x of 0.28,
        // and the string's second point moves the same amount from 1.66. On release the hand goes
        // back to 0.28.
        Assert.Equal(0.28f - 1280 / 900f, Game.Find<Transform>("/Stickman/rightHand").localPosition.x, 3);
        Assert.Equal(1.66f - 1280 / 900f, Stickman.GetComponent<LineRenderer>().GetPosition(1).x, 3);

        Game.Mouse(Stickman, "OnMouseUp", -16, 8);
        Assert.Equal(0.28f, Game.Find<Transform>("/Stickman/rightHand").localPosition.x, 3);
        Rigidbody2D arrow = Game.Find<Rigidbody2D>("arrow(Clone)");
        // The pull, far longer than 4, is capped at 4: 4 x 4 x 320 = 5120 on a mass of 2 for one
        // 0.02 s step gives 51.2.
        Assert.Equal(4 * 1280 / 2 * 0.02f, arrow.velocity.magnitude, 2);
        Assert.Equal(arrow.velocity.x, arrow.velocity.y, 3);
    }

    [Fact]
    public void ArrowTurnsAlongItsPathAndSticksInTheEnemyForAPoint()
    {
        Game.Fresh("level1");
        Rigidbody2D arrow = Game.Shoot(Game.PlayerArrow, 0, 0, 3, 4);
        Engine.Frames(10);
        // It turns along the velocity it had before the frame's physics step.
        float before = Mathf.Atan2(arrow.velocity.y - Physics2D.gravity.y * Time.fixedDeltaTime, arrow.velocity.x) * Mathf.Rad2Deg;
        // The line above adds one step of gravity back to vy (9.81 x 0.02 = 0.196). The arrow's
        // angle must equal the angle of that earlier velocity.
        Assert.Equal(before, arrow.transform.rotation.eulerAngles.z, 2);

        // A shot from (4, -1) at speed 10 to the right sticks within 50 frames. Sticking is seen
        // as the body no longer being simulated, being parented to Enemy, showing the stuck sprite
        // and scoring one point.
        arrow = Game.Shoot(Game.PlayerArrow, 4, -1, 10, 0);
        Assert.True(Game.Until(() => !arrow.simulated, 50));
        Assert.Equal("Enemy", arrow.transform.parent.gameObject.name);
        Assert.Equal("stuck arrow", arrow.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, ScoreController.score);
    }

    [Fact]
    public void ArrowSticksOnlyAboveSpeedFiveAndInATaggedObjectAndStopsTurningAtFirstContact()
    {
        Game.Fresh("level1");
        // An arrow at speed 4, under the limit of 5, is expected to stay simulated and unparented
        // after 20 frames.
        Rigidbody2D slow = Game.Shoot(Game.PlayerArrow, 4.6f, -1, 4, 0);
        Engine.Frames(20);
        Assert.True(slow.simulated);
        Assert.Null(slow.transform.parent);

        // An untagged box at (-2, 2) lies in the path of a speed-10 arrow. The arrow touches it
        // but does not stick, and its rotation is frozen from the contact on.
        GameObject post = new GameObject("post");
        post.transform.position = new Vector3(-2, 2, 0);
        post.AddComponent<BoxCollider2D>();
        Rigidbody2D fast = Game.Shoot(Game.PlayerArrow, -3, 2, 10, 0);
        Engine.Frames(10);
        Assert.True(fast.simulated);
        Quaternion atContact = fast.transform.rotation;
        Engine.Frames(10);
        Assert.Equal(atContact, fast.transform.rotation);
        Assert.Equal(0, ScoreController.score);
    }

    [Fact]
    public void EnemyWaitsDrawsAndFiresOncePerShotDelayAndAHalfNearTheTarget()
    {
        Game.Fresh("level1");
        MainEnemy enemy = Game.Find<MainEnemy>("Enemy");
        var shots = new List<(int frame, ArrowController arrow)>();
        // Each frame, any ArrowController not seen before is logged with the frame it appeared in,
        // so shots are counted as new arrows.
        for (int frame = 1; frame <= 310; frame++)
        {
            Engine.Frame();
            if (frame == 125)
                Assert.True(enemy.arrow.activeSelf);
            foreach (ArrowController arrow in Engine.Running.OfType<ArrowController>().Where(a => !shots.Any(s => s.arrow == a)))
                shots.Add((frame, arrow));
        }
        // There must be two shots in 310 frames: the first at frame 148 to 155, the second 148 to
        // 155 frames later. At frame 310 the held arrow is hidden again.
        Assert.Equal(2, shots.Count);
        Assert.InRange(shots[0].frame, 148, 155);
        Assert.InRange(shots[1].frame - shots[0].frame, 148, 155);
        Assert.False(enemy.arrow.activeSelf);
        // The first shot starts between x -9 and -3.
        Assert.InRange(shots[0].arrow.transform.position.x, -9, -3);
    }

    [Fact]
    public void EnemyHitsHurtTheArcherUntilHeDiesAndDoHealMendsAHit()
    {
        Game.Fresh("level1");
        ArcherHP archer = Game.Find<ArcherHP>("Stickman");
        // Waits up to 3000 frames for the enemy's first hit to take hp below 3.
        Assert.True(Game.Until(() => archer.hp < 3));
        float hurt = archer.hp;
        // doHeal restores exactly one hp.
        archer.doHeal();
        Assert.Equal(hurt + 1, archer.hp);
        // Left alone, the enemy keeps hitting until game over, which removes Stickman and leaves
        // exactly one dead(Clone).
        Assert.True(Game.Until(() => GameController.isGameOver));
        Assert.Null(GameObject.Find("Stickman"));
        Assert.Equal(1, Game.Count("dead(Clone)"));
    }

    [Fact]
    public void DoHealNeedsLostHpAndTakesTheBodysArrowFirstAndDeathWaitsTheDelay()
    {
        Game.Fresh("level1");
        ArcherHP archer = Game.Find<ArcherHP>("Stickman");
        // With hp raised to 10, two enemy arrows fly left at 10 from x -4, one at height -0.6 and
        // one at -2. Together they take 3 hp, and the finds below show that one sticks in the body
        // and one in the head.
        archer.hp = 10;
        Game.Shoot(Game.EnemyArrow, -4, -0.6f, -10, 0);
        Game.Shoot(Game.EnemyArrow, -4, -2, -10, 0);
        Engine.Frames(20);
        Assert.Equal(7, archer.hp);
        archer.hp = 3;
        archer.doHeal();
        // At hp 3, doHeal changes nothing, so 3 counts as no hp lost.
        Assert.Equal(3, archer.hp);
        Assert.NotNull(GameObject.Find("/Stickman/arrow2(Clone)"));
        archer.hp = 1;
        archer.doHeal();
        // At hp 1, doHeal heals to 2 and removes the arrow stuck directly in Stickman, while the
        // one in the head stays.
        Assert.Equal(2, archer.hp);
        Assert.Null(GameObject.Find("/Stickman/arrow2(Clone)"));
        Assert.NotNull(GameObject.Find("/Stickman/head/arrow2(Clone)"));

        // At hp 0, isPlayerDead is set within 20 frames. Game over and the removal of Stickman
        // come between 21 and 30 frames later.
        archer.hp = 0;
        Engine.Frames(20);
        Assert.True(GameController.isPlayerDead);
        Assert.False(GameController.isGameOver);
        Assert.NotNull(GameObject.Find("Stickman"));
        Engine.Frames(10);
        Assert.True(GameController.isGameOver);
        Assert.Null(GameObject.Find("Stickman"));
    }

    [Fact]
    public void GameOverShowsTheScoreAndStoresABeatenBestForTheLeaderboard()
    {
        Game.Fresh("level1");
        Game.Shoot(Game.PlayerArrow, 4, -1, 10, 0);
        Engine.Frames(10);
        // A hit on the enemy scores 1, which Score shows as the bare number.
        Assert.Equal("1", Game.Find<Text>("Score").text);
        Game.Find<ArcherHP>("Stickman").hp = 0;
        // Setting hp to 0 reaches game over within 40 frames. A frame later, Score reads "score:
        // 1", and the new best of 1 is stored under bestScore and sent to the leaderboard.
        Assert.True(Game.Until(() => GameController.isGameOver, 40));
        Engine.Frame();
        Assert.Equal("score: 1", Game.Find<Text>("Score").text);
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal(1, Leaderboard.Instance.submitted);
    }

    [Fact]
    public void BestChangesOnlyWhenBeatenOnceADeathAndAReplayStartsAtZero()
    {
        Game.Fresh("main");
        // A best of 2 is stored while in main, before level1 loads, and level1 shows it as "best:
        // 2".
        PlayerPrefs.SetInt("bestScore", 2);
        Game.Load("level1");
        Assert.Equal("best: 2", Game.Find<Text>("Best").text);
        // A score of 2 only ties the best, so nothing is stored or submitted.
        ScoreController.score = 2;
        Game.Find<ArcherHP>("Stickman").hp = 0;
        Assert.True(Game.Until(() => GameController.isGameOver, 40));
        // Raising the score to 5 after game over changes nothing, so the best is checked only once
        // per death.
        ScoreController.score = 5;
        Engine.Frames(2);
        Assert.Equal(2, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal(0, Leaderboard.Instance.submitted);

        // Reset starts a new run: the score reads 0 on screen and both death flags are cleared.
        Game.Find<Reset>("Reset").BtReset();
        Engine.Frame();
        Assert.Equal("0", Game.Find<Text>("Score").text);
        Assert.False(GameController.isPlayerDead || GameController.isGameOver);
    }

    [Fact]
    public void PauseStopsTheGameResumesItAndReplayReloads()
    {
        Game.Fresh("level1");
        Pause pause = Game.Find<Pause>("Pause");
        Rigidbody2D arrow = Game.Shoot(Game.PlayerArrow, 0, 0, 3, 4);
        // While paused, the arrow does not move for ten frames, the pause panel is shown and the
        // Score text is hidden. A second BtPause resumes play, and one frame later the arrow has
        // moved.
        pause.BtPause();
        Vector3 at = arrow.transform.position;
        Engine.Frames(10);
        Assert.Equal(at, arrow.transform.position);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Null(GameObject.Find("Score"));
        pause.BtPause();
        Engine.Frame();
        Assert.NotEqual(at, arrow.transform.position);
        Assert.Null(GameObject.Find("PausePanel"));

        // Replay reloads the scene. The shot arrow is destroyed, which Unity's Object bool check
        // reports as false, and a new Stickman exists.
        pause.BtReplay();
        Engine.Frame();
        Assert.False(arrow);
        Assert.NotNull(GameObject.Find("Stickman"));
    }

    [Fact]
    public void FocusLossPausesOnlyARunningGameAndMenuResumesTime()
    {
        Game.Fresh("level1");
        // Losing focus twice and then regaining it leaves the game paused: the second loss does
        // not unpause it, and regaining focus does not resume.
        Engine.Focus(false);
        Engine.Focus(false);
        Engine.Focus(true);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Pause.isPause);
        // BtMenu goes back to main and sets the time scale back to 1.
        Game.Find<Pause>("Pause").BtMenu();
        Engine.Frame();
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WaterSplashesOnlyForHitsFasterThanSix()
    {
        Game.Fresh("level1");
        // From y -2.85, an arrow falling at 5.5 makes no splash. One falling at 10 makes one
        // splash and sticks in Ground.
        Game.Shoot(Game.PlayerArrow, -1, -2.85f, 0, -5.5f);
        Engine.Frames(3);
        Assert.Equal(0, Game.Count("splash(Clone)"));
        Rigidbody2D fast = Game.Shoot(Game.PlayerArrow, 1, -2.85f, 0, -10);
        Engine.Frames(3);
        Assert.Equal(1, Game.Count("splash(Clone)"));
        Assert.Equal("Ground", fast.transform.parent.gameObject.name);
    }

    [Fact]
    public void RocketExplodesOnTheEnemyPushingBodiesNearByTwentyOverDistanceAndIgnoresOthers()
    {
        Game.Fresh("level1");
        // The crate's body is not simulated, but the stub's physics still reports its contacts
        // because the rocket's body is simulated.
        GameObject crate = new GameObject("crate");
        crate.transform.position = new Vector3(7.2f, -0.5f, 0);
        crate.AddComponent<BoxCollider2D>();
        Rigidbody2D body = crate.AddComponent<Rigidbody2D>();
        body.simulated = false;
        // A rocket dropped straight onto the crate neither explodes nor is destroyed.
        GameObject ignoring = Object.Instantiate(Scenes.rocket, new Vector3(7.2f, 0.6f, 0), Quaternion.identity);
        ignoring.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
        Engine.Frames(10);
        Assert.True(ignoring);
        Assert.Equal(0, Game.Count("explosion(Clone)"));

        // A rocket falling from (6, 0.6) explodes within 20 frames, is destroyed and leaves one
        // explosion.
        GameObject hitting = Object.Instantiate(Scenes.rocket, new Vector3(6, 0.6f, 0), Quaternion.identity);
        hitting.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
        Assert.True(Game.Until(() => Game.Count("explosion(Clone)") == 1, 20));
        Assert.False(hitting);
        Vector2 away = crate.transform.position - GameObject.Find("explosion(Clone)").transform.position;
        // The crate is pushed away from the explosion at 20 divided by the distance, so at 2 units
        // away it moves at 10.
        Assert.True(Vector2.Distance(away.normalized * 20 / away.magnitude, body.velocity) < 0.001f);
    }

    [Fact]
    public void WavesTakeTheirSortingLayerAndScrollTheTexture()
    {
        Game.Fresh("level1");
        // After ten frames, the waves are on the Water sorting layer. The texture offset is
        // Time.time x 0.5 across and a fixed -0.01 down, so at 0.2 s it would be (0.1, -0.01).
        MeshRenderer waves = Game.Find<MeshRenderer>("waves");
        Engine.Frames(10);
        Assert.Equal("Water", waves.sortingLayerName);
        Assert.Equal(new Vector2(Time.time * 0.5f, -0.01f), waves.material.mainTextureOffset);
    }
}
