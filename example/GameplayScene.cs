// The engine's part of the game: the assets and the scene "Gameplay", built in code as Unity's
// editor would have saved them. Art and sound are blank placeholders: a sprite or clip is a name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using PigeonCoopToolkit.Effects.Trails;

/// <summary>
/// Register must run before Engine.LoadScene("Gameplay"), because Build reads the prefab fields
/// that Register fills. Build runs on each load and refills the public static fields, which
/// Program.Status reads after every step.
/// </summary>
public static class GameplayScene
{
    /// <summary>The objects of the scene loaded last, for the status and the tests.</summary>
    public static Player Player;
    public static CameraManager Camera;
    /// <summary>
    /// Status reports each of these as shown or hidden through activeInHierarchy. Build leaves
    /// GameOverScreen, EndScreen, Bridge and WindZone inactive.
    /// </summary>
    public static GameObject StartScreen, GameOverScreen, EndScreen, Door, Bridge, WindZone;
    public static DoorSwitch DoorSwitch;
    public static Totem Totem;
    public static HUD Hud;
    public static Text Dialogue, GameOverText, EndText;
    /// <summary>
    /// These are the parents searched for BaseEnemy when Status lists enemies. The field is filled
    /// last in Build, since it needs DoorSwitch and both spawners.
    /// </summary>
    public static Transform[] EnemyRoots;
    public static ScenarioElement[] Scenery;
    public static Props Props;
    public static EnemySpawner FixedSpawner, RandomSpawner;

    /// <summary>
    /// These prefabs are built once by Register and read later by Build. The two minion prefabs are
    /// the templates that the spawners copy.
    /// </summary>
    private static GameObject audioManager, particleManager, fadeManager, gameManager, projetil, minionFixed, minionRandom;

    /// <summary>Registers the assets and the scene; the engine loads it with Engine.LoadScene("Gameplay").</summary>
    public static void Register()
    {
        // The audio, particle, fade and game managers are prefabs here, not scene objects; Build
        // only hands them to the UIManager.
        audioManager = AudioManagerPrefab();
        particleManager = Engine.Prefab("ParticleManager");
        ParticleManager particles = particleManager.AddComponent<ParticleManager>();
        // Only the projectile trail loops; every other effect is a one-shot prefab that
        // ParticleManager instantiates where it plays.
        particles.playerHitByTurret = Effect("PlayerHitByTurret", false);
        particles.enemyCut = Effect("EnemyCut", false);
        particles.helmetDead = Effect("HelmetDead", false);
        particles.helmetHitGround = Effect("HelmetHitGround", false);
        particles.onionCut = Effect("OnionCut", false);
        particles.rootCut = Effect("RootCut", false);
        particles.swordHitStone = Effect("SwordHitStone", false);
        particles.trailProjectil = Effect("TrailProjectil", true);
        fadeManager = FadeManagerPrefab();
        gameManager = Engine.Prefab("GameManager");
        gameManager.AddComponent<GameManager>();

        // The Turret gets this as projetilPrefab in Build: a body with a 0.3 radius collider and
        // the Projetil script.
        projetil = Engine.Prefab("Projetil");
        projetil.AddComponent<Rigidbody>();
        projetil.AddComponent<Collider>().radius = 0.3f;
        projetil.AddComponent<Projetil>();

        GameObject emptyHelmet = Engine.Prefab("EmptyHelmet");
        emptyHelmet.AddComponent<Collider>().radius = 0.4f;
        // The helmet's Model child carries the sprite. Unlike the other prefabs, this one is also
        // registered by name with Engine.AddAsset rather than kept in a field.
        emptyHelmet.AddComponent<EmptyHelmet>().model = Child(emptyHelmet, "Model", Vector3.zero);
        emptyHelmet.GetComponent<EmptyHelmet>().model.AddComponent<SpriteRenderer>().sprite = new Sprite("empty_helmet");
        Engine.AddAsset("EmptyHelmet", emptyHelmet);

        // Each MinionClips call builds new clip objects, so the two prefabs share no clip
        // instances. The fixed minion gets FixedPatrolScript and the random one
        // RandomPatrolScript, to match the patrol data that Build puts on their spawners.
        minionFixed = Enemy<Minion>(Engine.Prefab("MinionFixed"), typeof(EnemyLifetimeController), 2f, 1, MinionClips());
        minionFixed.AddComponent<FixedPatrolScript>();
        minionFixed.AddComponent<DynamicLayerOrderSorting>();
        minionRandom = Enemy<Minion>(Engine.Prefab("MinionRandom"), typeof(EnemyLifetimeController), 2f, 1, MinionClips());
        minionRandom.AddComponent<RandomPatrolScript>();
        minionRandom.AddComponent<DynamicLayerOrderSorting>();

        // Build is stored here, not called; the engine calls it when the scene is loaded.
        Engine.AddScene("Gameplay", Build);
    }

    private static void Build()
    {
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.audioManagerPrefab = audioManager;
        ui.particleManagerPrefab = particleManager;
        ui.fadeManagerPrefab = fadeManager;
        ui.gameManagerPrefab = gameManager;

        var ground = new GameObject("Ground");
        ground.AddComponent<SpriteRenderer>().sprite = new Sprite("ground");
        // FixedOrderValue is a private serialized field, so it is written through reflection with
        // Set.
        Set(ground.AddComponent<FixedLayerOrderSorting>(), "FixedOrderValue", -30000);

        Player = BuildPlayer();
        BuildCamera();

        GameObject enemies = new GameObject("Enemies");
        enemies.AddComponent<EnemyManager>();
        Enemy<Minion>(Child(enemies, "Minion", new Vector3(5, 0, 3)), typeof(EnemyLifetimeController), 2f, 1, MinionClips());
        // The helmet has speed 1.5 and one life. Its default clip "hop" loops every 2 s, with the
        // dash at 0.2 s and the ground-hit effect at 0.6 s. Death is the locked "kill" clip, whose
        // endKill at 0.6 s reports the death.
        GameObject helmet = Enemy<Helmet>(Child(enemies, "Helmet", new Vector3(-8, 0, 8)), typeof(LimitedEnemyLifetimeController), 1.5f, 1,
            Clip("hop", 2, true, Event(0.2f, "dash"), Event(0.6f, "playHelmetHitGround")),
            Clip("attack", 0.6f, false, Event(0.3f, "processAttack"), Event(0.6f, "endAttack")),
            Clip("hit", 0.3f, false), Death(Event(0, "playHelmetDeath"), Event(0.6f, "endKill")));
        helmet.GetComponent<Helmet>().drag = 2;
        // The helmet's lifetime controller is the limited kind, set to spawn it twice.
        helmet.GetComponent<LimitedEnemyLifetimeController>().numberOfTimesToSpawn = 2;
        // The charger has two lives, so its first hit plays "hit" while the second kills it.
        // "derrapa" ends the attack at its own end, 1.3 s.
        GameObject charger = Enemy<Charger>(Child(enemies, "Charger", new Vector3(7, 0, -3)), typeof(EnemyLifetimeController), 1.5f, 2,
            Clip("idle", 1, true), Clip("antecipate", 1, false, Event(1, "processAttack")),
            Clip("derrapa", 1.3f, false, Event(1.3f, "endAttack")), Clip("hit", 0.3f, false), Clip("hitRecover", 0.3f, false),
            Death(Event(0, "playDeath"), Event(0.6f, "endKill")));
        Charger chargerScript = charger.GetComponent<Charger>();
        // This overrides the 2.5 aggro radius that Enemy<T> sets.
        chargerScript.aggroRadius = 3;
        // The dust is a looping parent system with two child systems, the same layout as the
        // player's walk particles.
        chargerScript.walkParticles = Child(charger, "Dust", Vector3.zero).AddComponent<ParticleSystem>();
        chargerScript.walkParticles.loop = true;
        chargerScript.walkParticles01 = Child(chargerScript.walkParticles.gameObject, "Dust01", Vector3.zero).AddComponent<ParticleSystem>();
        chargerScript.walkParticles02 = Child(chargerScript.walkParticles.gameObject, "Dust02", Vector3.zero).AddComponent<ParticleSystem>();
        // The turret is built by hand rather than through Enemy<T>: it has no Rigidbody, its aggro
        // radius is 6, and it has two lives. Its default clip "shoot" fires processAttack and
        // playTurretBunnies together at 1.5 s of each 3 s loop.
        GameObject turret = Child(enemies, "Turret", new Vector3(-6, 0, -3));
        turret.tag = "Enemy";
        turret.AddComponent<Collider>().radius = 0.4f;
        turret.AddComponent<EnemyLifetimeController>();
        Turret turretScript = turret.AddComponent<Turret>();
        turretScript.aggroRadius = 6;
        turretScript.life = 2;
        turretScript.projetilPrefab = projetil;
        turretScript.attackPivot = Child(turret, "AttackPivot", new Vector3(0, 0.8f, 0)).transform;
        turretScript.model = Child(turret, "Model", Vector3.zero);
        turretScript.animator = Animated(turretScript.model, Clip("shoot", 3, true, Event(1.5f, "processAttack"), Event(1.5f, "playTurretBunnies")),
            Clip("hit", 0.3f, false), Death(Event(0, "playDeath"), Event(0.6f, "endKill")));
        turretScript.model.AddComponent<EnemyAnimation>();

        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(3, 0, -2);
        // Enemy<T> sets each hitLayer to the mask of the "Wall" layer, so this object is what that
        // mask selects.
        wall.layer = LayerMask.NameToLayer("Wall");
        wall.AddComponent<Collider>().radius = 1;

        FixedSpawner = Spawner("FixedSpawner", new Vector3(9, 0, 9), minionFixed);
        // The patrol positions and stay time are private fields set through reflection. The three
        // points (0,0,0), (3,0,0) and (3,0,3) form the fixed minion's route.
        Set(FixedSpawner.gameObject.AddComponent<FixedPatrolData>(), "_positions", new[] { Vector3.zero, new Vector3(3, 0, 0), new Vector3(3, 0, 3) });
        Set(FixedSpawner.GetComponent<FixedPatrolData>(), "_stayTime", 1f);
        RandomSpawner = Spawner("RandomSpawner", new Vector3(-9, 0, 12), minionRandom);
        RandomPatrolData area = RandomSpawner.gameObject.AddComponent<RandomPatrolData>();
        // The random minion patrols a 4 by 4 square between these corners. It idles 0.5 to 1.5 s
        // and moves with a 0.7 chance.
        area.BottomLeftPatrolLocalPosition = new Vector3(-2, 0, -2);
        area.TopRightPatrolLocalPosition = new Vector3(2, 0, 2);
        Set(area, "_minimumIdleTime", 0.5f);
        Set(area, "_maximumIdleTime", 1.5f);
        Set(area, "_movementPercentChance", 0.7f);

        // Status lists the scenery in this array's order, with each element's current type.
        Scenery = new[]
        {
            Element("Onion", ElementType.Cebola, new Vector3(1, 0, 0)),
            Element("Root", ElementType.Raiz01, new Vector3(-1, 0, 0)),
            Element("Rock", ElementType.Pedra01, new Vector3(0, 0, -1)),
            Element("TotemOff", ElementType.TotemOff, new Vector3(4, 0, 21)),
        };
        var props = new GameObject("Bush");
        props.tag = "Props";
        props.transform.position = new Vector3(-2, 0, 2);
        // The trigger collider and the "Props" tag let the bush react when touched by playing
        // "bounce"; "still" is its default.
        props.AddComponent<Collider>().isTrigger = true;
        Props = props.AddComponent<Props>();
        Props.animator = Animated(props, Clip("still", 1, true), Clip("bounce", 0.4f, false));
        props.AddComponent<SpriteRenderer>().sprite = new Sprite("bush");

        // BuildDoor needs the first enemy group as previousLevelEnemies. EnemyRoots must come
        // after BuildDoor, because DoorSwitch is null before it and reading nextLevelEnemies would
        // throw.
        BuildDoor(enemies);
        BuildTotem();
        EnemyRoots = new[] { enemies.transform, DoorSwitch.nextLevelEnemies.transform, FixedSpawner.transform, RandomSpawner.transform };
    }

    /// <summary>
    /// The player's sword hangs under Sword, Pivot02 (0.45 ahead) and SwordCollider. The walk dust
    /// and the Dialogue text are also children of the root, while the HUD is a separate root with
    /// five hearts.
    /// </summary>
    private static Player BuildPlayer()
    {
        var root = new GameObject("Player");
        root.AddComponent<CharacterController>().radius = 0.6f;
        Player player = root.AddComponent<Player>();
        root.AddComponent<DynamicLayerOrderSorting>();
        player.trail = root.AddComponent<Trail>();
        GameObject model = Child(root, "Model", Vector3.zero);
        model.AddComponent<SpriteRenderer>().sprite = new Sprite("player");
        // The first clip is only the default; the kill clip is the one that triggers reach.
        player.animator = Animated(model, Clip("idle", 1, true), Clip("kill", 1, false));

        GameObject sword = Child(root, "Sword", Vector3.zero);
        player.sword = sword.transform;
        player.swordModel = sword.AddComponent<Sword>();
        player.swordModel.animator = Animated(sword, Clip("idle", 1, true), Clip("kill", 1, false), Clip("hitWrong", 0.3f, false), Clip("hitRight", 0.3f, false));
        sword.AddComponent<SpriteRenderer>().sprite = new Sprite("sword");
        GameObject tip = Child(sword, "Pivot02", new Vector3(0, 0, 0.45f));
        player.swordModel.pivot02 = tip.transform;
        // The blade is a 0.35 radius trigger on the PlayerAttack layer, tagged "Player". Its
        // transform is what Sword keeps as collider.
        GameObject blade = Child(tip, "SwordCollider", Vector3.zero);
        blade.tag = "Player";
        blade.layer = LayerMask.NameToLayer("PlayerAttack");
        Collider bladeCollider = blade.AddComponent<Collider>();
        bladeCollider.radius = 0.35f;
        bladeCollider.isTrigger = true;
        player.swordModel.collider = blade.transform;
        player.swordGlowgumelos = Child(sword, "Glow", Vector3.zero).AddComponent<ParticleSystem>();
        player.swordGlowgumelos.loop = true;

        player.walkParticles = Child(root, "Walk", Vector3.zero).AddComponent<ParticleSystem>();
        player.walkParticles.loop = true;
        player.walkParticles01 = Child(player.walkParticles.gameObject, "Walk01", Vector3.zero).AddComponent<ParticleSystem>();
        player.walkParticles02 = Child(player.walkParticles.gameObject, "Walk02", Vector3.zero).AddComponent<ParticleSystem>();
        player.step = root.AddComponent<AudioSource>();
        // The out argument stores the new Text in the static Dialogue field, which Status reads.
        player.textWriter = TextWriterObject(root, "Dialogue", out Dialogue);

        var hud = new GameObject("HUD");
        Hud = hud.AddComponent<HUD>();
        Hud.health = new Sprite("heart");
        Hud.healthEmpty = new Sprite("heart_empty");
        Hud.healthList = new Image[5];
        // The hearts are named Heart1 to Heart5 and start with no sprite. Status prints '#' for a
        // heart whose sprite is named "heart" and '.' for any other, including none.
        for (int i = 0; i < 5; i++) Hud.healthList[i] = Child(hud, "Heart" + (i + 1), Vector3.zero).AddComponent<Image>();
        return player;
    }

    private static void BuildCamera()
    {
        var main = new GameObject("Main Camera");
        // The MainCamera tag makes UnityEngine.Camera.main find this object, which Status reads
        // for the zoom.
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 10, 0);
        main.AddComponent<UnityEngine.Camera>();
        Camera = main.AddComponent<CameraManager>();
        Camera.velocity = 2;
        Camera.cameras = new[] { Child(main, "UI Camera", Vector3.zero).AddComponent<UnityEngine.Camera>() };
        StartScreen = Child(main, "StartScreen", Vector3.zero);
        StartScreen.AddComponent<AnimationController>();
        // In unscaled time the start screen plays even when Time.timeScale is lowered; its
        // "deactivate" event comes at the clip's end, 2 s.
        Animated(StartScreen, Clip("show", 2, false, Event(2, "deactivate"))).updateMode = AnimatorUpdateMode.UnscaledTime;
        GameOverScreen = Child(main, "GameOverScreen", Vector3.zero);
        // The game over screen starts hidden, and CameraManager holds it as gameOver.
        GameOverScreen.SetActive(false);
        Camera.gameOver = GameOverScreen;
        Camera.start = StartScreen;
        Camera.textWriter = TextWriterObject(GameOverScreen, "GameOverText", out GameOverText);
    }

    /// <summary>
    /// The switch stands at (0,0,4). Its door sits 1 ahead, and its bridge sits 2 ahead and starts
    /// hidden. The NewLevel trigger is at local (0,0,4), so at world (0,0,8) with this root
    /// unrotated.
    /// </summary>
    private static void BuildDoor(GameObject previousEnemies)
    {
        var root = new GameObject("DoorSwitch");
        root.transform.position = new Vector3(0, 0, 4);
        root.AddComponent<Collider>().isTrigger = true;
        DoorSwitch = root.AddComponent<DoorSwitch>();
        DoorSwitch.levelDoor = DoorLevel.Two;
        Door = DoorSwitch.door = Child(root, "Door", new Vector3(0, 0, 1));
        DoorSwitch.doorlever = Child(root, "Lever", Vector3.zero);
        Bridge = DoorSwitch.bridge = Child(root, "Bridge", new Vector3(0, 0, 2));
        GameObject dust = Child(Bridge, "BridgeDust", Vector3.zero);
        // The dust lasts 1.5 s, and ParticleDisabler sits beside it.
        dust.AddComponent<ParticleSystem>().duration = 1.5f;
        dust.AddComponent<ParticleDisabler>();
        Bridge.SetActive(false);
        DoorSwitch.previousLevelEnemies = previousEnemies;
        // The level-two enemies form their own root, not a child of the switch. They start
        // inactive, so their minion at (4,0,12) is listed as hidden until the group is activated.
        GameObject next = DoorSwitch.nextLevelEnemies = new GameObject("Level2Enemies");
        next.AddComponent<EnemyManager>();
        Enemy<Minion>(Child(next, "Minion", new Vector3(4, 0, 12)), typeof(EnemyLifetimeController), 2f, 1, MinionClips())
            .AddComponent<DynamicLayerOrderSorting>();
        next.SetActive(false);
        GameObject newLevel = Child(root, "NewLevel", new Vector3(0, 0, 4));
        newLevel.tag = "NewLevel";
        Collider trigger = newLevel.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 1;
    }

    /// <summary>
    /// The totem at (0,0,20) sleeps in a loop, and its wind zone starts hidden. EndScreen is a
    /// separate root, hidden, with a 3 s unscaled "fadeToWhite" that calls enableInput at its end.
    /// </summary>
    private static void BuildTotem()
    {
        var root = new GameObject("Totem");
        root.transform.position = new Vector3(0, 0, 20);
        Totem = root.AddComponent<Totem>();
        Totem.totemAnimator = Animated(root, Clip("sleep", 1, true), Clip("Wake", 1, false), Clip("Idle", 1, false));
        WindZone = Totem.windZone = Child(root, "WindZone", Vector3.zero);
        WindZone.SetActive(false);
        EndScreen = new GameObject("EndScreen");
        EndScreen.AddComponent<TotemEndGame>();
        Totem.endGameAnimator = Animated(EndScreen, Clip("fadeToWhite", 3, false, Event(3, "enableInput")));
        Totem.endGameAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        GameObject text = Child(EndScreen, "EndText", Vector3.zero);
        EndText = text.AddComponent<Text>();
        text.AddComponent<TextWritterBlack>();
        EndScreen.SetActive(false);
    }

    // ---- assets ----

    private static GameObject AudioManagerPrefab()
    {
        GameObject go = Engine.Prefab("AudioManager");
        AudioManager audio = go.AddComponent<AudioManager>();
        // Each public field of AudioManager is filled by its type. An AudioSource field gets its
        // own AudioSource component, an AudioClip field gets a clip named after it, and an
        // AudioClip[] field gets three clips with "01" to "03" appended. Fields of other types
        // stay unset.
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                AudioSource source = go.AddComponent<AudioSource>();
                // Sources whose field name ends in "02", and the MarimbaAddOn and Theremin
                // sources, start at volume 0; every other source starts at 1.
                source.volume = field.Name.EndsWith("02") || field.Name == "MarimbaAddOn" || field.Name == "Theremin" ? 0 : 1;
                field.SetValue(audio, source);
            }
            else if (field.FieldType == typeof(AudioClip)) field.SetValue(audio, new AudioClip(field.Name));
            else if (field.FieldType == typeof(AudioClip[]))
            {
                field.SetValue(audio, new[] { new AudioClip(field.Name + "01"), new AudioClip(field.Name + "02"), new AudioClip(field.Name + "03") });
            }
        }
        return go;
    }

    private static GameObject FadeManagerPrefab()
    {
        GameObject go = Engine.Prefab("FadeManager");
        FadeManager manager = go.AddComponent<FadeManager>();
        GameObject fade = Child(go, "Fade", Vector3.zero);
        manager.fade = fade.AddComponent<FadeAnimation>();
        // The default "opened" clip loops. "close" and "open" each last 0.5 s and call
        // finishClosing or finishOpening at their end. Status reads the result as fade.isClosed.
        manager.fade.animator = Animated(fade, Clip("opened", 1, true),
            Clip("close", 0.5f, false, Event(0.5f, "finishClosing")), Clip("open", 0.5f, false, Event(0.5f, "finishOpening")));
        // In unscaled time the fade still runs when Time.timeScale is lowered.
        manager.fade.animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        return go;
    }

    private static GameObject Effect(string name, bool loop)
    {
        GameObject go = Engine.Prefab(name);
        go.AddComponent<ParticleSystem>().loop = loop;
        go.AddComponent<ParticleTimer>();
        return go;
    }

    private static AnimationClip[] MinionClips()
    {
        // The array and its clips are new on every call, with idle first so that Enemy<T> makes it
        // the default.
        return new[]
        {
            Clip("idle", 1, true), Clip("attack", 0.6f, false, Event(0.3f, "processAttack"), Event(0.6f, "endAttack")),
            Clip("hit", 0.3f, false), Death(Event(0, "playDeath"), Event(0.6f, "endKill")),
        };
    }

    /// <summary>A moving enemy: body, collider, script, lifetime controller and an animated model.</summary>
    private static GameObject Enemy<T>(GameObject go, System.Type lifetime, float velocity, int life, params AnimationClip[] clips) where T : MovableEnemy
    {
        // The lifetime type must be a BaseObjectLifetimeController, because BaseEnemy.Awake
        // fetches that component and subscribes to its events. clips[0] becomes the default and
        // also stays in the triggerable list, so an empty clips array throws. The sprite is named
        // after the object, for example "MinionFixed".
        go.tag = "Enemy";
        go.AddComponent<Rigidbody>();
        go.AddComponent<Collider>().radius = 0.4f;
        go.AddComponent(lifetime);
        T enemy = go.AddComponent<T>();
        enemy.aggroRadius = 2.5f;
        enemy.aggroVelocity = velocity;
        enemy.life = life;
        enemy.hitLayer = LayerMask.GetMask("Wall");
        enemy.model = Child(go, "Model", Vector3.zero);
        enemy.model.AddComponent<SpriteRenderer>().sprite = new Sprite(go.name);
        enemy.animator = Animated(enemy.model, clips[0], clips);
        enemy.model.AddComponent<EnemyAnimation>();
        return go;
    }

    private static EnemySpawner Spawner(string name, Vector3 position, GameObject enemy)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        EnemySpawner spawner = go.AddComponent<EnemySpawner>();
        spawner.enemyToSpawn = enemy;
        return spawner;
    }

    /// <summary>A scenery piece with a sprite for each ElementType, in enum order.</summary>
    private static ScenarioElement Element(string name, ElementType type, Vector3 position)
    {
        // The list holds one sprite for every ElementType value, in enum order, named after the
        // value. A change of type can therefore pick its sprite by index.
        var go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<Collider>().radius = 0.3f;
        ScenarioElement element = go.AddComponent<ScenarioElement>();
        element.type = type;
        element.sprite = go.AddComponent<SpriteRenderer>();
        var sprites = new List<Sprite>();
        foreach (ElementType each in System.Enum.GetValues(typeof(ElementType))) sprites.Add(new Sprite(each.ToString()));
        element.spriteList = sprites.ToArray();
        return element;
    }

    private static TextWriter TextWriterObject(GameObject parent, string name, out Text text)
    {
        GameObject go = Child(parent, name, Vector3.zero);
        text = go.AddComponent<Text>();
        return go.AddComponent<TextWriter>();
    }

    /// <summary>An animator playing the first clip by default; each clip starts on the trigger of its name.</summary>
    private static Animator Animated(GameObject go, AnimationClip defaultClip, params AnimationClip[] clips)
    {
        // The default clip and the triggerable clips are set separately: a default that is not
        // also passed in clips is not reachable by trigger.
        Animator animator = go.AddComponent<Animator>();
        animator.defaultClip = defaultClip;
        animator.clips = clips;
        return animator;
    }

    private static AnimationClip Clip(string name, float length, bool loop, params AnimationEvent[] events)
    {
        // Event times are seconds within the clip; an event at the clip's length fires at its end.
        return new AnimationClip(name, length, loop, events);
    }

    /// <summary>A death: it plays to its end whatever is triggered meanwhile.</summary>
    private static AnimationClip Death(params AnimationEvent[] events)
    {
        // The locked kill clip is what BaseEnemy.takeDamage triggers on the last life. Its endKill
        // event at 0.6 s calls BaseObjectLifetimeController.InvokeOnDeath.
        AnimationClip clip = Clip("kill", 0.6f, false, events);
        clip.locked = true;
        return clip;
    }

    private static AnimationEvent Event(float time, string function) { return new AnimationEvent(time, function); }

    private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition, so the offset is taken from the parent. For
        // example, Pivot02's (0,0,0.45) is measured from the sword.
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>What Unity's inspector sets: a serialized field that has no setter.</summary>
    private static void Set(object target, string field, object value)
    {
        // The lookup covers only non-public instance fields of the object's own type. A wrong name
        // makes GetField return null, so SetValue throws, and a value of the wrong type makes
        // SetValue throw as well.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
