using UnityEngine;

/// <summary>
/// Builders for "Gameplay" (level 0), "Gameplay 2" (level 1, with bugs) and "Gameplay Cat Pong" (level -1).
/// The tower's top (the ground in the catch mode) is the plane y = 0 over x and z in [-5, 5]; the camera looks
/// along (1, -1, 1), so the stick's x moves the cat along +x and its y along +z. Pooled objects are named
/// "NAME(Clone)", so `where NAME(` lists them.
/// </summary>
public static class GameplayScenes
{
    /// <summary>The hazards' layer; the invulnerable player's layer 15 ignores it.</summary>
    const int Hazard = 13;
    const float Half = 5;
    static GameObject sounds;

    public static void Gameplay() { Tower(0); }

    public static void Gameplay2() { Tower(1); }

    /// <summary>
    /// Food falls from 8 spawn points 1 above the top at x, z in {-3, 0, 3} but the centre; rockets cross at
    /// heights 0.4 and 1.3 from z = -7 (+z) and x = -7 (+x); anvils, crates and barrels drop from 6 above the
    /// food spawn points; birds fly along +x at height 3; in level 1 bugs start at the corners (+-4, 0, +-4).
    /// </summary>
    static void Tower(int level)
    {
        var gc = Round<GameplayController>(level, out _);
        var food = FoodPool(gc);
        var spawner = Kit.Obj("Food Spawner Controller").AddComponent<FoodSpawnerController>();
        spawner._FoodObjectPooler = food;
        foreach (var p in Ring(1))
            spawner.FoodSpawnPointList.Add(Kit.Obj("Food Spawn Point", spawner.gameObject, p).transform);
        gc._FoodSpawnerController = spawner;
        Rockets(gc);
        Anvils(gc);
        Birds(gc);
        if (level == 1)
            Bugs(gc);
    }

    /// <summary>
    /// The catch mode: a thrower at (0, 3, 9) throws food every 3 s at 6 landing points (+-3 or 0, 1.2, +-3),
    /// reached in 2 s at the height of the bowl on the cat's head; birds as in the tower levels.
    /// </summary>
    public static void CatPong()
    {
        var gc = Round<CatchGameplayController>(-1, out SceneBasics b);
        gc.AllowedFoodMiss = 3;
        gc.FoodMissLeftUI = Kit.Label("Misses Left", b.UI);
        gc.OnFoodFellSFX = Sfx("Food Fell");

        var indicator = Kit.Obj("Throw Indicator", Kit.Prefabs()).AddComponent<ThrowIndicatorController>();
        indicator.Timeout = 2;
        var indicators = Pool<ThrowIndicatorObjectPooler>("Throw Indicator Pool", indicator.gameObject, 2);
        var thrower = Kit.Obj("Food Thrower", null, new Vector3(0, 3, 9)).AddComponent<FoodThrower>();
        thrower._FoodObjectPooler = FoodPool(gc);
        thrower._ThrowIndicatorObjectPooler = indicators;
        thrower.ThrowDelay = 3;
        thrower.FlightTime = 2;
        foreach (var p in Ring(1.2f))
            if (p.x == 0 || p.z != 0)
                thrower.LandingPointList.Add(Kit.Obj("Landing Point", thrower.gameObject, p).transform);

        // Kinematic, so that the bowl does not block the cat's own CharacterController.
        var bowl = Kit.Box("Bowl", gc.Player.gameObject, new Vector3(0, 1.05f, 0), new Vector3(1, 0.1f, 1));
        bowl.AddComponent<Rigidbody>().isKinematic = true;
        bowl.AddComponent<BowlCatcher>().BowlHitSFX = Sfx("Bowl Hit");
        Birds(gc);
    }

    /// <summary>
    /// What both controllers need: the tower (tag Tower, layer 12, top y = 0), the game over trigger under
    /// it, the UI, the player at spawn point (0, 0.5, 0), the gems, the pause modal and the GameoverBridge.
    /// </summary>
    static T Round<T>(int level, out SceneBasics b) where T : GameplayController
    {
        Physics.IgnoreLayerCollision(15, Hazard);
        b = Kit.Basics();
        sounds = Kit.Obj("Sounds");
        var ui = b.UI;
        b.Camera.transform.position = new Vector3(-7, 8, -7);
        b.Camera.transform.forward = new Vector3(1, -1, 1);

        var tower = Kit.Box("Tower", null, new Vector3(0, -3, 0), new Vector3(2 * Half, 6, 2 * Half));
        tower.tag = "Tower";
        tower.layer = 12;

        // The panel and the joystick come first, so their Start runs before the controller's and the player's.
        var panel = Kit.Obj("Power Ups", ui).AddComponent<PowerupPanelController>();
        panel.ExtraLifePowerUp = Kit.Image("Extra Life", panel.gameObject);
        panel.DontGetFatPowerUp = Kit.Image("Dont Get Fat", panel.gameObject);
        panel.PoopPowerUp = Kit.Image("Poop Resistance", panel.gameObject);
        var stick = Kit.Image("Joystick", ui).gameObject.AddComponent<ShellVirtualJoystick>();

        var gc = Kit.Obj("Gameplay Controller").AddComponent<T>();
        gc.LevelId = level;
        gc._SaveController = b.Save;
        gc.PowerUpPanelUI = panel;
        gc.FoodCollectedUI = Kit.Label("Food Count", ui, "0");
        gc.HighScoreTextUI = Kit.Label("High Score", ui, "0");
        gc.GemCountUI = Kit.Label("Gem Count", ui, "0");
        gc.TimerUI.Add(Kit.Image("Timer", ui));
        gc.CatEatSoundEffect = Sfx("Cat Eat");
        gc.EatTimerTimoutEffect = Sfx("Eat Timer Timeout");
        gc.GemSpawnSoundEffect = Sfx("Gem Spawn");
        Kit.Box("Game Over Trigger", null, new Vector3(0, -9, 0), new Vector3(40, 2, 40), true)
            .AddComponent<GameOverTrigger>().ParentController = gc;

        var go = Kit.Obj("Player");
        go.tag = "Player";
        go.layer = 14;
        var cc = go.AddComponent<CharacterController>();
        cc.center = new Vector3(0, 0.5f, 0);
        cc.radius = 0.4f;
        cc.height = 1;
        var player = go.AddComponent<ShellPlayer>();
        player.SpawnPoint = Kit.Obj("Spawn Point", null, new Vector3(0, 0.5f, 0));
        player.NormalPlayerAvatar = Kit.Obj("Cat", go);
        player.InvulnerablePlayerAvatar = Kit.Obj("Cat Invulnerable", go);
        player._HatController = Kit.Obj("Hats", go, new Vector3(0, 1, 0)).AddComponent<HatController>();
        string[] hatNames = { "Cup", "Soft Drinks", "Bread Loaf", "Siopao", "Hamburger", "Ramen" };
        for (int i = 0; i < hatNames.Length; i++)
        {
            var hat = Kit.Obj(hatNames[i] + " Hat", player._HatController.gameObject, Vector3.up).AddComponent<Hat>();
            hat.HatId = HatIdentifier.Cup + i;
            hat.gameObject.SetActive(false);
            player._HatController.HatList.Add(hat);
        }
        var move = go.GetComponent<ShellCharacterController>();
        move._ShellVirtualJoystick = stick;
        move.RelativeObject = b.Camera.gameObject;
        move.PlayerAnimator = player.NormalPlayerAvatar.AddComponent<Animator>();
        move.CatJumpSoundEffects = Sfx("Cat Jump");
        var walk = player.NormalPlayerAvatar.AddComponent<CatAnimationCallback>();
        walk.CatWalkSoundPlayer = Sfx("Cat Walk");
        walk._ShellCharacterController = move;
        Kit.Button("Jump", ui, null, "Jump").gameObject.AddComponent<ShellButton>().OnMouseDownButtonClick.AddListener(move.OnJump);
        gc.Player = player;

        var gem = Kit.Box("Gem", Kit.Prefabs(), Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
        gem.AddComponent<Gem>();
        gem.AddComponent<Floater>().Speed = 0.5f;
        gem.AddComponent<Rotator>().MaxSpeed = 3;
        var gems = Pool<GemObjectPooler>("Gem Pool", gem, 2);
        gems._GameplayController = gc;
        gc._GemSpawnerController = Kit.Obj("Gem Spawner Controller").AddComponent<GemSpawnerController>();
        var division = Kit.Obj("Gem Spawner Division", gc._GemSpawnerController.gameObject).AddComponent<GemSpawnerDivision>();
        gc._GemSpawnerController.GemDivisionList.Add(division);
        foreach (var p in new[] { new Vector3(-2, 0.6f, -2), new Vector3(2, 0.6f, -2), new Vector3(-2, 0.6f, 2), new Vector3(2, 0.6f, 2) })
        {
            var s = Kit.Obj("Gem Spawner", division.gameObject, p).AddComponent<GemSpawner>();
            s._GemObjectPooler = gems;
            division.GemSpawnerList.Add(s);
        }

        var pause = Kit.Modal<PauseModal>("Pause Modal", ui, b);
        pause.TimeScaleOnModalActive = 0;
        pause.QuitDestinationScene = "Main Menu";
        var settings = Kit.SettingsPrefab(b);
        var confirmation = Kit.ConfirmationPrefab(b);
        settings.TimeScaleOnModalActive = confirmation.TimeScaleOnModalActive = 0;
        pause.PrefabChildModalList.Add(settings);
        pause.PrefabChildModalList.Add(confirmation);
        var content = pause.ModalContentList[0];
        Kit.Label("Paused", content, "Paused");
        Kit.Button("Resume", content, pause.OnResumeClick, "Resume");
        Kit.Button("Settings", content, pause.OnSettingsClick, "Settings");
        Kit.Button("Quit", content, pause.OnQuitClick, "Quit");
        gc.PauseButton = Kit.Button("Pause", ui, pause.OnModalActivate, "Pause");

        var bridge = Kit.Obj("Gameover Bridge").AddComponent<GameoverBridge>();
        bridge.gameObject.tag = "GameoverBridge";
        bridge.IsSingleton = true;
        gc._GameoverBridge = bridge;
        return gc;
    }

    /// <summary>The 8 points at x, z in {-3, 0, 3} but the centre, at height y.</summary>
    static Vector3[] Ring(float y)
    {
        var points = new Vector3[8];
        for (int i = 0, n = 0; i < 9; i++)
            if (i != 4)
                points[n++] = new Vector3(3 * (i % 3) - 3, y, 3 * (i / 3) - 3);
        return points;
    }

    static SoundPlayer Sfx(string name)
    {
        return Kit.Sound(name + " Sound", sounds, SoundType.SFX);
    }

    /// <summary>A pool filled at Awake with count clones of prefab.</summary>
    static T Pool<T>(string name, GameObject prefab, int count) where T : ObjectPooler
    {
        var pool = Kit.Obj(name).AddComponent<T>();
        pool.Prefab = prefab;
        pool.PreInit = true;
        pool.InitCount = count;
        return pool;
    }

    /// <summary>A prefab box on the hazard layer with a Rigidbody, kinematic when moved by its script.</summary>
    static GameObject HazardPrefab(string name, Vector3 size, bool trigger, bool kinematic)
    {
        var go = Kit.Box(name, Kit.Prefabs(), Vector3.zero, size, trigger);
        go.layer = Hazard;
        go.AddComponent<Rigidbody>().isKinematic = kinematic;
        return go;
    }

    /// <summary>A particle prefab: ShellParticle with one ParticleSystem.</summary>
    static GameObject ParticlePrefab(string name)
    {
        var go = Kit.Obj(name, Kit.Prefabs());
        var particle = go.AddComponent<ShellParticle>();
        particle.ParticleSystemList.Add(go.AddComponent<ParticleSystem>());
        return go;
    }

    /// <summary>The food pool with its collect-particle pool: "Bread" (Bread) and "Fish" (Food).</summary>
    static FoodObjectPooler FoodPool(GameplayController gc)
    {
        var pool = Pool<FoodObjectPooler>("Food Pool", null, 1);
        pool._GameplayController = gc;
        pool.OnCollectFoodObjectPooler = Pool<OnCollectFoodParticleObjectPooler>("Food Particle Pool", ParticlePrefab("Food Particle"), 2);
        foreach (var name in new[] { "Bread", "Fish" })
        {
            var go = Kit.Box(name, Kit.Prefabs(), Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
            go.tag = "Food";
            go.AddComponent<Rigidbody>();
            pool.FoodList.Add(name == "Bread" ? go.AddComponent<Bread>() : go.AddComponent<Food>());
        }
        return pool;
    }

    /// <summary>
    /// Two divisions of 12 launchers: division A at z = -7 fires along +z, B at x = -7 along +x; the first six
    /// of each (the upper row, yellow) at height 1.3, the others at 0.4, columns at -4.5 + 1.8 i; deleters at
    /// z = 7.5 and x = 7.5.
    /// </summary>
    static void Rockets(GameplayController gc)
    {
        var trail = Kit.Obj("Trail", Kit.Prefabs());
        trail.AddComponent<RocketTrailParticle>()._ParticleSystem = trail.AddComponent<ParticleSystem>();
        var trails = Pool<RocketTrailObjectPooler>("Rocket Trail Pool", trail, 6);
        var explosions = Pool<MissleExplosionObjectPooler>("Explosion Pool", ParticlePrefab("Explosion"), 3);

        var go = HazardPrefab("Rocket", new Vector3(0.4f, 0.4f, 0.4f), true, true);
        var rocket = go.AddComponent<Rocket>();
        rocket.Speed = 8;
        rocket.PlayerSeat = Kit.Obj("Seat", go, new Vector3(0, 0.2f, 0));
        rocket.RocketTrailSeat = Kit.Obj("Trail Seat", go, new Vector3(0, 0, -0.3f));
        rocket.RocketModel = Kit.Obj("Model", go);
        rocket.RocketModel.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("red") };
        var pool = Pool<RocketObjectPooler>("Rocket Pool", go, 12);
        pool._GameplayController = gc;
        pool._MissleExplosionObjectPooler = explosions;
        pool.RocketTrailObjectPooler = trails;
        pool.RocketSoundEffect = Sfx("Rocket");
        pool.RocketExplosionEffect = Sfx("Rocket Explosion");

        var launchers = Kit.Obj("Rocket Launchers Controller").AddComponent<RocketLaunchersController>();
        launchers.FireDelay = 2;
        gc.RocketLauncherController = launchers;
        foreach (var side in new[] { "A", "B" })
        {
            var division = Kit.Obj("Rocket Division " + side, launchers.gameObject).AddComponent<RocketControllerDivision>();
            var forward = side == "A" ? Vector3.forward : Vector3.right;
            var across = side == "A" ? Vector3.right : Vector3.forward;
            for (int i = 0; i < 12; i++)
            {
                var p = forward * -7 + across * (-4.5f + 1.8f * (i % 6)) + Vector3.up * (i < 6 ? 1.3f : 0.4f);
                var launcher = Kit.Obj("Rocket Launcher " + side + i, division.gameObject, p).AddComponent<RocketLauncher>();
                launcher.transform.forward = forward;
                launcher._RocketObjectPooler = pool;
                launcher.Level = i < 6 ? 1 : 0;
                division.RocketLauncherList.Add(launcher);
            }
            launchers.RocketDivisionList.Add(division);
            Kit.Box("Rocket Deleter " + side, null, forward * 7.5f + Vector3.up, across * 12 + forward + Vector3.up * 4, true)
                .AddComponent<RocketDeleter>();
        }
        var progression = Kit.Obj("Rocket Progression").AddComponent<RocketObstacleDifficultyProgression>();
        progression._GameplayController = gc;
        gc.RocketProgression = progression;
    }

    /// <summary>Anvils, crates and barrels drop from 8 spawners 6 above the tower at the food spawn points.</summary>
    static void Anvils(GameplayController gc)
    {
        var sign = Kit.Obj("Target Sign", Kit.Prefabs()).AddComponent<TargetSign>();
        var signs = Pool<TargetSignObjectPooler>("Target Sign Pool", sign.gameObject, 2);
        var anvils = Pool<AnvilObjectPooler>("Anvil Pool", DropPrefab<Anvil>("Anvil"), 2);
        anvils._GameplayController = gc;
        anvils.AnvilDropSound = Sfx("Anvil Drop");
        var crates = Pool<CrateObjectPooler>("Crate Pool", DropPrefab<Crate>("Crate"), 2);
        crates._GameplayController = gc;
        crates.CrateDropSound = Sfx("Crate Drop");
        var barrels = Pool<BarrelObjectPooler>("Barrel Pool", DropPrefab<Barrel>("Barrel"), 2);
        barrels._GameplayController = gc;
        barrels.BarrelDropSound = Sfx("Barrel Drop");

        var controller = Kit.Obj("Anvil Spawner Controller").AddComponent<AnvilSpawnerController>();
        foreach (var p in Ring(6))
        {
            var s = Kit.Obj("Anvil Spawner", controller.gameObject, p).AddComponent<AnvilSpawner>();
            s._AnvilObjectPooler = anvils;
            s._CrateObjectPooler = crates;
            s._BarrelObjectPooler = barrels;
            s.TargetSignObjectPooler = signs;
            s._GameplayController = gc;
            controller.AnvilSpawnerList.Add(s);
        }
        var progression = Kit.Obj("Anvil Progression").AddComponent<AnvilDifficultyProgression>();
        progression._GameplayController = gc;
        progression._AnvilSpawnerController = controller;
        progression.SpawnDelay = 1;
        gc._AnvilDifficultyProgression = progression;
    }

    static GameObject DropPrefab<T>(string name) where T : Anvil
    {
        var go = HazardPrefab(name, new Vector3(0.9f, 0.9f, 0.9f), true, false);
        go.tag = "Anvil";
        go.AddComponent<T>().Timeout = 5;
        return go;
    }

    /// <summary>
    /// Birds fly along +x at speed 2 and height 3 from spawners at x = -7, z in {-3, 0, 3}, across airspace
    /// boundaries at x = -5 and 5 to the despawn block at x = 7, dropping a poop 1 to 5 s after x = -5.
    /// </summary>
    static void Birds(GameplayController gc)
    {
        var poop = HazardPrefab("Bird Poop", new Vector3(0.3f, 0.3f, 0.3f), false, false);
        var touch = poop.AddComponent<BoxCollider>();
        touch.size = new Vector3(0.5f, 0.5f, 0.5f);
        touch.isTrigger = true;
        poop.AddComponent<BirdPoop>().Timeout = 6;
        var poops = Pool<BirdPoopObjectPooler>("Bird Poop Pool", poop, 2);
        poops._GameplayController = gc;

        var bird = HazardPrefab("Bird", new Vector3(0.6f, 0.4f, 0.6f), true, true);
        bird.AddComponent<Bird>().Speed = 2;
        var birds = Pool<BirdObjectPooler>("Bird Pool", bird, 2);
        birds._GameplayController = gc;
        birds._BirdPoopObjectPooler = poops;
        birds.PoopSoundEffect = Sfx("Bird Poop");
        birds.BirdFlapSoundEffect = Sfx("Bird Flap");

        var controller = Kit.Obj("Bird Spawner Controller").AddComponent<BirdSpawnerController>();
        for (int z = -3; z <= 3; z += 3)
        {
            var s = Kit.Obj("Bird Spawner", controller.gameObject, new Vector3(-Half - 2, 3, z)).AddComponent<BirdSpawner>();
            s.transform.forward = Vector3.right;
            s._BirdObjectPooler = birds;
            controller.BirdSpawnerList.Add(s);
        }
        var size = new Vector3(0.5f, 2, 2 * Half + 4);
        var west = Kit.Box("Airspace Boundary West", null, new Vector3(-Half, 3, 0), size, true).AddComponent<BirdAirspaceBoundary>();
        var east = Kit.Box("Airspace Boundary East", null, new Vector3(Half, 3, 0), size, true).AddComponent<BirdAirspaceBoundary>();
        west.AdjacentBoundary = east;
        east.AdjacentBoundary = west;
        Kit.Box("Bird Despawner Block", null, new Vector3(Half + 2, 3, 0), size, true).AddComponent<BirdDespawnerBlock>();

        var progression = Kit.Obj("Bird Progression").AddComponent<BirdDifficultyProgression>();
        progression._GameplayController = gc;
        progression._BirdSpawnerController = controller;
        progression.SpawnDelay = 1;
        gc._BirdDifficultyProgression = progression;
    }

    /// <summary>
    /// Bugs walk at speed 1.5 towards the player from the corners; a trigger 1.1 to 1.4 above a bug is
    /// "jumped over" it.
    /// </summary>
    static void Bugs(GameplayController gc)
    {
        var go = HazardPrefab("Bug", new Vector3(0.6f, 0.4f, 0.6f), true, true);
        go.GetComponent<BoxCollider>().center = new Vector3(0, 0.2f, 0);
        var bug = go.AddComponent<Bug>();
        bug.Speed = 1.5f;
        bug._NavMeshAgent = go.GetComponent<UnityEngine.AI.NavMeshAgent>();
        var jump = Kit.Box("Bug Jumped Over", go, new Vector3(0, 1.25f, 0), new Vector3(0.8f, 0.3f, 0.8f), true);
        jump.layer = Hazard;
        jump.AddComponent<BugJumpedOver>().OnJumpOverEvent.AddListener(bug.OnJumpedOver);
        var pool = Pool<BugObjectPooler>("Bug Pool", go, 2);
        pool._GameplayController = gc;

        var controller = Kit.Obj("Bug Spawner Controller").AddComponent<BugSpawnerController>();
        foreach (var p in new[] { new Vector3(-4, 0, -4), new Vector3(4, 0, -4), new Vector3(-4, 0, 4), new Vector3(4, 0, 4) })
        {
            var s = Kit.Obj("Bug Spawner", controller.gameObject, p).AddComponent<BugSpawner>();
            s._BugObjectPooler = pool;
            controller.BugSpawnerList.Add(s);
        }
        var progression = Kit.Obj("Bug Progression").AddComponent<BugDifficultyProgression>();
        progression._GameplayController = gc;
        progression._BugSpawnerController = controller;
        gc._BugDifficultyProgression = progression;
    }
}
