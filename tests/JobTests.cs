/*
 * Plays the Gameplay scene through the static Game helpers, one fact per game behaviour, and reads
 * results from the scene's public fields and the engine's object list. Each test begins with
 * Engine.Reset and a scene load, usually through Start, then advances frames at 60 per second
 * while holding keys, so Seconds(0.3f) is 18 frames. Until checks its condition before each frame
 * and returns false on timeout, so every call is wrapped in Assert.True. SceneTest's Dispose fails
 * any test that leaves errors in Engine.Errors, so a test that expects script errors must clear
 * them itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One test a job, through the Gameplay scene as the start plays it.</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// Read through Player.Instance on every use, so after a reload it names the new player; tests
    /// that wait for a reload keep the old one in a local and compare.
    /// </summary>
    private static Player P { get { return Player.Instance; } }

    /// <summary>
    /// Degrees of the sword's facing in the XZ plane from Atan2(x, z): forward (0,0,1) gives 0 and
    /// (1,0,0) gives 90, so turning with D raises the value and A lowers it.
    /// </summary>
    private static float Heading() { return Mathf.Atan2(P.sword.forward.x, P.sword.forward.z) * 180 / Mathf.PI; }

    /// <summary>
    /// Matches exact names, so instantiated copies must be counted by their name with the (Clone)
    /// suffix.
    /// </summary>
    private static int Count(string name) { return Object.FindObjectsOfType<GameObject>().Count(go => go.name == name); }

    [Fact]
    public void StartPausesUnderTheStartScreenAndMakesEachManagerOnce()
    {
        // Loads by hand instead of through Start, because Start steps 125 frames and this test
        // must look at frame 60, while timeScale is still expected to be 0.
        Engine.Reset();
        GameplayScene.Register();
        Engine.LoadScene("Gameplay");
        Engine.Step(60);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Count("HelmetHitGround(Clone)"));
        // Time.Advance still adds each frame to realtimeSinceStartup while timeScale is 0, so the
        // start screen can be lifted within these 120 frames although game time stands still.
        Assert.True(Until(() => Time.timeScale == 1, 2));
        Assert.False(GameplayScene.StartScreen.activeSelf);
        // A reload must bring the start screen back without creating a second copy of any manager,
        // which the count below checks after both loads.
        CameraManager.Instance.reloadScene();
        Assert.True(Until(() => GameplayScene.StartScreen.activeSelf, 3));
        foreach (string manager in new[] { "AudioManager(Clone)", "ParticleManager(Clone)", "FadeManager(Clone)", "GameManager(Clone)", "GameTimeScheduler" })
        {
            Assert.Equal(1, Count(manager));
        }
    }

    [Fact]
    public void KeysTurnTheSwordThrustAlongItAndDoubleTapDashes()
    {
        Start();
        // 18 frames of D must turn the heading past 20 degrees, that is toward +x.
        Seconds(0.3f, D);
        Assert.True(Heading() > 20);
        Seconds(1);
        float heading = Heading();
        Seconds(0.2f, A);
        Assert.True(Heading() < heading);
        // A second with no keys releases everything, so the next held keys count as newly pressed
        // in Input.Hold.
        Seconds(1);
        // The first A+D press must leave the player at the origin; only after the tutorial passes
        // its first line does the same press move the player more than 0.5 along the sword's
        // earlier forward, measured by the dot product.
        Seconds(0.5f, A, D);
        Assert.Equal(Vector3.zero, P.transform.position);
        Assert.True(Until(() => P.mTutorialDialogManager.CurrentIndex > 0, 10));
        Vector3 forward = P.sword.forward;
        Seconds(0.5f, A, D);
        Assert.True(Vector3.Dot(P.transform.position, forward) > 0.5f);
        Seconds(1);
        Vector3 before = P.transform.position;
        // Press, one frame released, press again: Input.Hold reports D as down on the first and
        // third frames, which is the double tap; 0.3 s later x must have grown by more than 1.5.
        Engine.Step(D);
        Engine.Step();
        Engine.Step(D);
        Seconds(0.3f);
        Assert.True(P.transform.position.x - before.x > 1.5f);
    }

    [Fact]
    public void TutorialTypesItsLinesOneAfterAnother()
    {
        Start();
        // The strings are pinned to frame counts: 15 frames in shows two letters and 6 more show
        // three, so both the typing pace and Start's 125 frames decide them.
        Seconds(0.25f);
        Assert.Equal("Al", GameplayScene.Dialogue.text);
        Seconds(0.1f);
        Assert.Equal("Alr", GameplayScene.Dialogue.text);
        Assert.True(Until(() => GameplayScene.Dialogue.text.StartsWith("Nice"), 10));
        Assert.True(Until(() => GameplayScene.Dialogue.text == "WEEE!", 10));
        Assert.True(Until(() => P.mTutorialDialogManager.IsFinished, 5));
        Assert.False(GameplayScene.Dialogue.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyManagerActivatesItsEnemiesAndSpawnersWaitForTheTutorial()
    {
        Start();
        Assert.All(GameplayScene.EnemyRoots[0].GetComponentsInChildren<BaseEnemy>(), enemy => Assert.True(enemy.CurrentLife > 0));
        Seconds(5);
        // Five seconds into the tutorial the fixed spawner must still be empty; one frame after
        // the tutorial ends each spawner must hold exactly one child.
        Assert.Equal(0, GameplayScene.FixedSpawner.transform.childCount);
        SkipTutorial();
        Engine.Step();
        Assert.Equal(1, GameplayScene.FixedSpawner.transform.childCount);
        Assert.Equal(1, GameplayScene.RandomSpawner.transform.childCount);
        Assert.Equal(1, Enemy<Minion>(2).CurrentLife);
    }

    [Fact]
    public void PatrolsWalkTheirPointsAndStayInTheirArea()
    {
        Start();
        SkipTutorial();
        Engine.Step();
        Minion walker = Enemy<Minion>(2), wanderer = Enemy<Minion>(3);
        Vector3 first = walker.transform.position;
        Seconds(0.9f);
        // The walker must hold its first point for 0.9 s, then lie within 0.8 of a point 3 units
        // along x about 4.4 s in, and later pass 2 units along z.
        Assert.Equal(first, walker.transform.position);
        Seconds(3.5f);
        Assert.True(Vector3.Distance(walker.transform.position, first + new Vector3(3, 0, 0)) < 0.8f);
        Assert.True(Until(() => walker.transform.position.z > first.z + 2, 6));
        float travelled = 0;
        Vector3 last = wanderer.transform.position;
        // Samples the wanderer every half second for ten seconds; the bounds are a square 5.2 wide
        // centred on (-9, 12), and more than 1 unit of path rules out standing still.
        for (int i = 0; i < 20; i++)
        {
            Seconds(0.5f);
            Vector3 now = wanderer.transform.position;
            travelled += Vector3.Distance(now, last);
            last = now;
            Assert.InRange(now.x, -11.6f, -6.4f);
            Assert.InRange(now.z, 9.4f, 14.6f);
        }
        Assert.True(travelled > 1);
    }

    [Fact]
    public void MinionAndHelmetChaseAttackAndHurtAndHelmetLeavesAShell()
    {
        Start();
        Minion minion = Enemy<Minion>();
        // Four units behind the player, who starts at the origin, the minion must enter aggro
        // within half a second and attack within five.
        minion.transform.position = new Vector3(0, 0, -4);
        Seconds(0.5f);
        Assert.True(minion.IsInAggro);
        Assert.True(Until(() => P.life < 5, 5));
        Assert.True(minion.IsAttacking);

        Helmet helmet = Enemy<Helmet>();
        Assert.True(Until(() => P.life < 4, 30));
        // Called without a direction, as the killing blow; the helmet object must be gone within a
        // second and one EmptyHelmet copy left in its place.
        helmet.takeDamage();
        Assert.True(Until(() => Count("EmptyHelmet(Clone)") == 1, 1));
        Assert.False(helmet.gameObject.activeSelf);
        EmptyHelmet shell = Object.FindObjectsOfType<EmptyHelmet>()[0];
        // Puts the shell 0.6 along x from the sword's collider, so turning with A sweeps the sword
        // into it and the stone hit effect appears.
        shell.transform.position = P.swordModel.collider.position + new Vector3(0.6f, 0, 0);
        Seconds(0.5f, A);
        Assert.True(Count("SwordHitStone(Clone)") > 0);
    }

    [Fact]
    public void ChargerCirclesWindsUpChargesSkidsAndRunsAwayAfterARam()
    {
        Start();
        Charger charger = Enemy<Charger>();
        charger.transform.position = new Vector3(0, 0, -5);
        // currentClip returns the current clip's name or, when none, the default's, so this waits
        // for the wind-up clip to start.
        Assert.True(Until(() => charger.animator.currentClip == "antecipate", 10));
        Assert.True(Until(() => charger.Rigidbody.velocity.magnitude > 4, 2));
        // Moving the player aside while the charge is under way makes it miss, so the skid clip
        // must follow and velocity must fall below 0.01 within 1.1 s.
        P.transform.position = new Vector3(1.5f, 0, -1.5f);
        Assert.True(Until(() => charger.animator.currentClip == "derrapa", 5));
        Seconds(1.1f);
        Assert.True(charger.Rigidbody.velocity.magnitude < 0.01f);
        Assert.True(Until(() => P.life < 5, 10));
        Vector3 hit = charger.transform.position;
        Seconds(1);
        // After ramming, the charger must end up more than 1 unit farther from the player than
        // where the hit happened.
        Assert.True(Vector3.Distance(charger.transform.position, P.transform.position) > Vector3.Distance(hit, P.transform.position) + 1);
    }

    [Fact]
    public void TurretFiresAProjectileWithATrailThatHurts()
    {
        Start();
        // Standing at (-3, 0, -3) must draw one projectile within 4 s together with exactly one
        // trail copy; the frame after the hit lowers life to 4, the projectile must be gone.
        P.transform.position = new Vector3(-3, 0, -3);
        Assert.True(Until(() => Count("Projetil(Clone)") == 1, 4));
        Assert.Equal(1, Count("TrailProjectil(Clone)"));
        Assert.True(Until(() => P.life == 4, 2));
        Engine.Step();
        Assert.Equal(0, Count("Projetil(Clone)"));
    }

    [Fact]
    public void SwordHitKnocksBackAndTheLastLifeKillsAndGrowsTheSword()
    {
        Start();
        Charger charger = Enemy<Charger>();
        // Offset 0.6 in x and 0.3 in z from the sword collider keeps the spheres overlapping, so
        // Physics.Step sends the first contact on the next frame.
        charger.transform.position = P.swordModel.collider.position + new Vector3(0.6f, 0, 0.3f);
        Engine.Step();
        Assert.Equal(1, charger.CurrentLife);
        Assert.False(charger.IsVulnerable);
        // A hit freezes time for that frame; three frames later timeScale must be back to 1 and
        // the knockback velocity must point away from the player.
        Assert.Equal(0, Time.timeScale);
        Engine.Step(3);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Vector3.Dot(charger.Rigidbody.velocity, charger.transform.position - P.transform.position) > 0);
        Seconds(0.6f);
        Assert.True(charger.IsVulnerable);
        // With the sword at 1.3 the killing hit must grow it by 0.15 to 1.45 and turn on the
        // glow's emission.
        P.swordModel.size = 1.3f;
        charger.transform.position = P.swordModel.collider.position;
        Engine.Step();
        Assert.Equal(0, charger.CurrentLife);
        Assert.Equal(1.45f, P.swordModel.size);
        Assert.True(P.swordGlowgumelos.emission.enabled);
        Assert.True(Until(() => !charger.gameObject.activeSelf, 1));
    }

    [Fact]
    public void DeadEnemiesComeBackOnlyWhenThePlayerIsFarAndTheLimitedOneStops()
    {
        Start();
        Minion minion = Enemy<Minion>();
        minion.takeDamage();
        Seconds(3);
        Assert.False(minion.gameObject.activeSelf);
        // Twenty units away counts as far; the minion must return within 1.5 s at (5, 0, 3) with
        // one life, while 3 s near the player is not enough.
        P.transform.position = new Vector3(-20, 0, 0);
        Assert.True(Until(() => minion.gameObject.activeSelf, 1.5f));
        Assert.Equal(1, minion.CurrentLife);
        Assert.Equal(new Vector3(5, 0, 3), minion.transform.position);

        Helmet helmet = Enemy<Helmet>();
        P.transform.position = new Vector3(30, 0, 0);
        helmet.takeDamage();
        Assert.True(Until(() => !helmet.gameObject.activeSelf, 1));
        Assert.True(Until(() => helmet.gameObject.activeSelf, 1.5f));
        // The helmet returns once, but a second death keeps it inactive for at least 3 s.
        helmet.takeDamage();
        Seconds(3);
        Assert.False(helmet.gameObject.activeSelf);
    }

    [Fact]
    public void GameOverShrinksZoomsFadesTypesAndAKeyReloads()
    {
        Start();
        // Five hits take life from 5 down to 0; 0.3 s after each, the HUD must show exactly that
        // many hearts, counted by sprite name.
        for (int life = 4; life >= 0; life--)
        {
            P.takeDamage(new Vector3(1, 0, 0));
            Assert.Equal(life, P.life);
            Seconds(0.3f);
            Assert.Equal(life, GameplayScene.Hud.healthList.Count(heart => heart.sprite.name == "heart"));
        }
        P.swordModel.size = 1.45f;
        Seconds(0.1f);
        Assert.True(P.swordModel.size < 1.45f);
        Assert.True(Until(() => FadeManager.Instance.fade.isClosed, 10));
        Assert.InRange(Camera.main.orthographicSize, 2.9f, 3.1f);
        Assert.True(Until(() => GameplayScene.GameOverText.text.Length > 3, 3));
        // The typed text must be a prefix of one of the game over texts, taken at its current
        // length.
        Assert.Contains(GameplayScene.GameOverText.text, TextProvider.GAME_OVER_TEXTS.Select(t => t.Substring(0, GameplayScene.GameOverText.text.Length)));
        Player before = P;
        // Holding A after the game over reloads the scene; the new player starts with 5 lives.
        Assert.True(Until(() => P != before, 3, A));
        Assert.Equal(5, P.life);
    }

    [Fact]
    public void SwordCutsOnionsAndRootsBouncesOnRocksLightsTheTotemAndRustlesProps()
    {
        Start();
        ScenarioElement onion = GameplayScene.Scenery[0], root = GameplayScene.Scenery[1], rock = GameplayScene.Scenery[2];
        // Both sizes are written in turn, the first and then the smaller one, before the sword
        // sweeps with D.
        P.swordModel.size = 1.05f;
        P.swordModel.size = 0.45f;
        Assert.True(Until(() => onion.type == ElementType.CebolaCortada, 1, D));
        Assert.Equal("CebolaCortada", onion.sprite.sprite.name);
        // A cut onion turns its collider into a trigger, so the sword passes through it from then
        // on.
        Assert.True(onion.GetComponent<Collider>().isTrigger);
        Assert.Equal(1, Count("OnionCut(Clone)"));
        Assert.True(Until(() => root.type == ElementType.Raiz01Cortada, 2, A));
        Assert.Equal(1, Count("RootCut(Clone)"));
        // The rock makes the stone hit effect but keeps its type Pedra01, unlike the cut props.
        Assert.True(Until(() => Count("SwordHitStone(Clone)") > 0, 2, A));
        Assert.Equal(ElementType.Pedra01, rock.type);

        // A second Start resets the world; turning the sword 180 degrees from z -0.5 must take its
        // size down by 0.2 to 0.85 within 0.1 s.
        Start();
        P.swordModel.size = 1.05f;
        P.transform.position = new Vector3(0, 0, -0.5f);
        P.sword.Rotate(Vector3.up, 180);
        Seconds(0.1f);
        Assert.Equal(0.85f, P.swordModel.size, 3);

        P.transform.position = GameplayScene.Scenery[3].transform.position - new Vector3(0.9f, 0, 0);
        Seconds(1, D);
        Assert.Equal(ElementType.TotemOn, GameplayScene.Scenery[3].type);

        P.transform.position = GameplayScene.Props.transform.position;
        Seconds(0.1f);
        Assert.Equal("bounce", GameplayScene.Props.animator.currentClip);
    }

    [Fact]
    public void SwordOpensTheDoorAndCrossingClosesItBehind()
    {
        Start();
        // Moving the player to z 3.2 must open the door within 0.1 s, raise swordMaxSize to 2.55
        // and wake the next level's enemies; z 8 closes it behind them.
        P.transform.position = new Vector3(0, 0, 3.2f);
        Seconds(0.1f);
        Assert.False(GameplayScene.Door.activeSelf);
        Assert.True(GameplayScene.Bridge.activeSelf);
        Assert.True(GameplayScene.DoorSwitch.nextLevelEnemies.activeSelf);
        Assert.Equal(2.55f, P.swordMaxSize);
        Assert.Equal(1, Enemy<Minion>(1).CurrentLife);
        P.transform.position = new Vector3(0, 0, 8);
        Seconds(0.1f);
        Assert.True(GameplayScene.Door.activeSelf);
        Assert.False(GameplayScene.Bridge.activeSelf);
        Assert.False(GameplayScene.DoorSwitch.previousLevelEnemies.activeSelf);
        Seconds(1);
        // The theremin must rise gradually: between 0.2 and 0.9 one second after crossing, and at
        // least 1 two seconds later.
        float volume = AudioManager.Instance.Theremin.volume;
        Assert.InRange(volume, 0.2f, 0.9f);
        Seconds(2);
        Assert.True(AudioManager.Instance.Theremin.volume >= 1);
    }

    [Fact]
    public void TotemWakesNearEndsTheGameAtTheSwordTipAndAKeyReloads()
    {
        Start();
        // The wind zone follows the player's side within one frame: on at z 10, off at z -10.
        P.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        Assert.True(GameplayScene.WindZone.activeSelf);
        P.transform.position = new Vector3(0, 0, -10);
        Engine.Step();
        Assert.False(GameplayScene.WindZone.activeSelf);
        P.transform.position = new Vector3(0, 0, 19);
        Seconds(0.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameplayScene.EndScreen.activeSelf);
        // timeScale is 0 at the end, yet frames still advance; two seconds of A must show the last
        // line while the end screen stays up.
        Seconds(2, A);
        Assert.Equal("What? A fade out to white? Seriously?", GameplayScene.EndText.text);
        Assert.True(GameplayScene.EndScreen.activeSelf);
        Player before = P;
        Assert.True(Until(() => P != before, 3, A));
    }

    [Fact]
    public void CameraFollowsZoomsWithTheSwordShakesAndFreezes()
    {
        Start();
        Transform camera = Camera.main.transform;
        P.transform.position = new Vector3(0, 0, -4);
        Seconds(6);
        // Six seconds after the player moves to z -4, the camera must follow to about that z while
        // its height stays 10.
        Assert.InRange(camera.position.z, -4.1f, -3.5f);
        Assert.Equal(10, camera.position.y);
        P.swordModel.size = 3;
        Seconds(6);
        Assert.InRange(Camera.main.orthographicSize, 5.8f, 6.1f);
        Vector3 rest = camera.position;
        // A shake must move the camera on the next frame and leave it exactly at rest after 0.6 s.
        CameraManager.Instance.shake(0.5f, 0.5f);
        Engine.Step();
        Assert.NotEqual(rest, camera.position);
        Seconds(0.6f);
        Assert.Equal(rest, camera.position);
        bool called = false;
        // The freeze must set timeScale to 0 on the next frame and, two frames later, run the
        // callback and restore timeScale to 1.
        CameraManager.Freeze(() => called = true);
        Engine.Step();
        Assert.Equal(0, Time.timeScale);
        Engine.Step(2);
        Assert.True(called);
        Assert.Equal(1, Time.timeScale);
        // Without a player the camera still reloads, which brings one back; the other scripts need one.
        Seconds(0.5f);
        // Other scripts are expected to throw once the player is destroyed, so only errors from
        // CameraManager are checked and the rest cleared before Dispose runs.
        Object.Destroy(P.gameObject);
        Engine.Step();
        CameraManager.Instance.reloadScene();
        Assert.True(Until(() => P != null, 3));
        Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains("CameraManager"));
        Engine.Errors.Clear();
    }

    [Fact]
    public void SortersOrderByDepthAndGameManagerAddsThem()
    {
        Start();
        Minion minion = Enemy<Minion>();
        // GameManager is expected to have added the matching sorter to each object: dynamic on
        // enemies, static on scenery, fixed on the ground.
        Assert.NotNull(minion.GetComponent<DynamicLayerOrderSorting>());
        Assert.NotNull(GameplayScene.Scenery[2].GetComponent<StaticLayerOrderSorting>());
        Assert.Equal(1000, GameplayScene.Scenery[2].GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(-30000, Object.FindObjectsOfType<FixedLayerOrderSorting>()[0].GetComponent<SpriteRenderer>().sortingOrder);
        minion.transform.position = new Vector3(20, 0, -2.5f);
        // Moving the minion must change its sorting order within one frame: 2500 at z -2.5.
        Engine.Step();
        Assert.Equal(2500, minion.model.GetComponent<SpriteRenderer>().sortingOrder);
        SkipTutorial();
        Engine.Step();
        Assert.Equal(-9000, Enemy<Minion>(2).model.GetComponent<SpriteRenderer>().sortingOrder);
        GameplayScene.DoorSwitch.open();
        Engine.Step();
        Assert.Equal(-12000, Enemy<Minion>(1).model.GetComponent<SpriteRenderer>().sortingOrder);

        Player before = P;
        // After a reload the sorters must be added again and give the same orders to the new
        // scene's objects.
        CameraManager.Instance.reloadScene();
        Assert.True(Until(() => P != before, 3));
        Assert.Equal(-8000, Enemy<Helmet>().model.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(1000, GameplayScene.Scenery[2].GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(-2000, GameplayScene.Props.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void ParticleTimerDestroysAndParticleDisablerTurnsOff()
    {
        Start();
        // The effect copy must exist the frame after it plays and be destroyed within 1.1 s.
        ParticleManager.Instance.playEnemyCut(Vector3.zero);
        Engine.Step();
        Assert.Equal(1, Count("EnemyCut(Clone)"));
        Seconds(1.1f);
        Assert.Equal(0, Count("EnemyCut(Clone)"));
        GameplayScene.DoorSwitch.open();
        Engine.Step();
        // The bridge's first child is its dust; it must be on after the door opens and off again
        // after 1.6 s.
        GameObject dust = GameplayScene.Bridge.transform.GetChild(0).gameObject;
        Assert.True(dust.activeSelf);
        Seconds(1.6f);
        Assert.False(dust.activeSelf);
    }

    [Fact]
    public void HelpersComputeWhatTheirCommentsStateAndRejectBadTime()
    {
        // A zero vector is expected to give π/2 here.
        Assert.Equal(Mathf.PI / 2, Vector3.zero.AngleBetweenInRadians(new Vector3(0, 5, 1)), 4);
        Assert.Equal(Mathf.PI / 2, new Vector2(1, 1).AngleBetweenInRadians(new Vector2(1, 3)), 4);
        Assert.Equal(-1, VectorExtensions.Create2DAngularPosition(Mathf.PI).x, 4);
        Assert.Equal(1, VectorExtensions.Create3DAngularPosition(Mathf.PI / 2).z, 4);
        // 2D conversion keeps x and z: (1, 2, 3) becomes (1, 3), and ConvertTo3D puts its argument
        // back as y.
        Assert.Equal(new Vector2(1, 3), (Vector2)new Vector3(1, 2, 3).ConvertTo2D());
        Assert.Equal(new Vector3(1, 2, 3), new Vector2(1, 3).ConvertTo3D(2));
        Assert.True(new Vector3(0, 5, 0).IsStoppedOnlyXAndZ());
        Assert.False(new Vector3(0, 5, 0).IsStopped());
        Assert.Equal(2, SimulatedPhysicsHelper.CalculateUniformVelocity(2, 10, 4));
        // Worked numbers: 10 = 3·2 + 2·2²/2, so the start speed is 3; 0 + 3·2 + 2·2²/2 gives
        // position 10; 3 + 2·2 gives speed 7.
        Assert.Equal(3, SimulatedPhysicsHelper.CalculateUniformVariatedVelocity(0, 10, 2, 2));
        Assert.Equal(10, SimulatedPhysicsHelper.CalculateUniformVariatedFinalPosition(0, 3, 2, 2));
        Assert.Equal(7, SimulatedPhysicsHelper.CalculateUniformVariatedActualVelocity(3, 2, 2));
        Assert.Equal(-6, SimulatedPhysicsHelper.CalculateStartVelocityTorricelli(10, 2, -16), 4);
        Assert.Equal(10, SimulatedPhysicsHelper.CalculateFinalVelocityTorricelli(6, 2, 16), 4);
        Assert.Equal(2, SimulatedPhysicsHelper.CalculateTimeWithVelocityAndAcceleration(6, 10, 2));
        // Solving 10 = 3t + t² gives t = 2; with deceleration 16 = 10t − t² has roots 2 and 8, and
        // the expected answer is the earlier one.
        Assert.Equal(2, SimulatedPhysicsHelper.CalculateUniformVariatedTime(0, 10, 3, 2), 4);
        Assert.Equal(2, SimulatedPhysicsHelper.CalculateUniformVariatedTime(0, 16, 10, -2), 4);
        Assert.Equal(5, SimulatedPhysicsHelper.CalculateUniformFinalPosition(5, 3, 0));
        // Zero or negative time must be rejected with ArgumentException.
        Assert.Throws<System.ArgumentException>(() => SimulatedPhysicsHelper.CalculateUniformVelocity(1, 0));
        Assert.Throws<System.ArgumentException>(() => SimulatedPhysicsHelper.CalculateUniformFinalPosition(0, 1, -1));
        Assert.Throws<System.ArgumentException>(() => SimulatedPhysicsHelper.CalculateUniformVariatedVelocity(0, 1, 1, 0));
        Assert.Throws<System.ArgumentException>(() => SimulatedPhysicsHelper.CalculateUniformVariatedFinalPosition(0, 1, 1, -1));
    }
}
