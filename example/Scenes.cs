/*
 * Builds each scene's GameObjects in code, with the names, tags, parents and field values that the
 * game scripts look up. Register binds the scene names to builder methods. Language builds the
 * first scene directly and returns its SelectLang. Every builder calls Modes first, so
 * ModesManager and MyAds exist in each scene. The static Mode, Build and Character are read only
 * while a scene is built, so changing them affects later builds only. Obj is the single
 * constructor; Part, Textures, LevelObstacles and Bullets wrap it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the objects of each scene, built in code, with the names, tags, children and
/// fields the scripts look up. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Defaults used when Program gets no mode or character argument.
    /// </summary>
    public static ModesManager.GameMode Mode = ModesManager.GameMode.AlexeeseMode;
    public static ModesManager.TypeBuild Build = ModesManager.TypeBuild.Dev;
    public static LevelGenerator.GameCharacter Character = LevelGenerator.GameCharacter.Prey;
    /// <summary>The lane heights, Line1 to Line4; the player starts in lane 2.</summary>
    public static readonly float[] Lanes = { -6, -2, 2, 6 };

    public static void Register()
    {
        // The scene names map to builders; quit_game builds nothing and only marks the end of a
        // run.
        Engine.Register("load_game", Intro);
        Engine.Register("game", Game);
        Engine.Register("quit_game", () => { });
    }

    public static GameObject Obj(string name, string tag, Transform parent, float x, float y, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // A null tag becomes "Untagged"; a null parent leaves the object at the root.
        go.tag = tag ?? "Untagged";
        go.transform.parent = parent;
        // The position is local, so under a parent it is an offset: Line3 sits at y 2 under
        // RoadLines.
        go.transform.localPosition = new Vector3(x, y, 0);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static T Part<T>(string name, Transform parent) where T : Component
    {
        // Creates an untagged object at its parent's origin carrying one component, and returns
        // that component.
        return Obj(name, null, parent, 0, 0, typeof(T)).GetComponent<T>();
    }

    static Texture[] Textures(string name)
    {
        // The three names follow the order of LevelsController.TypeLevel: FreeplayMode, Africa,
        // SouthAmerica.
        return new[] { new Texture { name = name + " freeplay" }, new Texture { name = name + " Africa" }, new Texture { name = name + " South America" } };
    }

    static void Modes()
    {
        ModesManager modes = Obj("ModesManager", null, null, 0, 0, typeof(ModesManager)).GetComponent<ModesManager>();
        modes.gameMode = Mode;
        modes.typeBuild = Build;
        MyAds ads = Obj("MyAds", null, null, 0, 0, typeof(MyAds)).GetComponent<MyAds>();
        // MyAdsLevelLimit is the first level the free build does not open; MyAdsType "Ads" is
        // neither "AdsOff" nor "Premium", so MyAdsShow will show the image.
        ads.MyAdsLevelLimit = 6;
        ads.MyAdsType = "Ads";
        ads.MyAdsImage = Obj("MyAdsImage", null, null, 0, 0, typeof(Image));
        // The ad image starts inactive; only MyAdsShow activates it.
        ads.MyAdsImage.SetActive(false);
    }

    /// <summary>The first scene: the language choice.</summary>
    public static SelectLang Language()
    {
        Modes();
        Obj("Langs", null, null, 0, 0, typeof(Langs));
        // The language buttons are plain Button objects; Program calls English or Russian on
        // SelectLang directly.
        SelectLang select = Obj("SelectLang", null, null, 0, 0, typeof(SelectLang)).GetComponent<SelectLang>();
        select.EnglishBtn = Obj("EnglishBtn", null, null, 0, 0, typeof(Button));
        select.RussianBtn = Obj("RussianBtn", null, null, 0, 0, typeof(Button));
        return select;
    }

    static LoadScreen Screen(bool intro)
    {
        // The Canvas is added before LoadScreen on the same object.
        LoadScreen screen = Obj("LoadScreen", null, null, 0, 0, typeof(Canvas), typeof(LoadScreen)).GetComponent<LoadScreen>();
        screen.ThisIsIntro = intro;
        // Only the game scene's screen starts with its tap prompt; Program waits for it before the
        // first tap.
        screen.TapTextShow = !intro;
        screen.AdsOn = true;
        screen.FonImage = Part<Image>("FonImage", screen.transform);
        screen.ArtImage = Part<Image>("ArtImage", screen.transform);
        screen.ArtButton = Part<Button>("ArtButton", screen.transform);
        screen.ModeImage = Part<Image>("ModeImage", screen.transform);
        screen.LoadingText = Part<Text>("LoadingText", screen.transform);
        screen.Blackout = Part<Image>("Blackout", screen.transform);
        return screen;
    }

    /// <summary>"load_game": the intro movie, then the count that loads the game.</summary>
    static void Intro()
    {
        Modes();
        // Tagged MainCamera and given an AudioSource, then handed to the movie controller.
        GameObject camera = Obj("Main Camera", "MainCamera", null, 0, 0, typeof(Camera), typeof(AudioSource));
        MovieController movie = Obj("Movie", null, null, 0, 0, typeof(MeshRenderer), typeof(MovieController)).GetComponent<MovieController>();
        movie.ThisIsIntro = true;
        movie.MainCamera = camera;
        // The intro movie lasts 3 seconds and carries its own audio clip.
        movie.IntroMovie = new MovieTexture { name = "intro", duration = 3, audioClip = new AudioClip { name = "intro sound" } };
        Screen(true);
    }

    /// <summary>"game": the level menu and the levels.</summary>
    static void Game()
    {
        Modes();
        Obj("VideoController", null, null, 0, 0, typeof(VideoController));
        Obj("CameraShake", null, null, 0, 0, typeof(CameraShake));
        AudioManager sounds = Obj("AudioManager", null, null, 0, 0, typeof(AudioSource), typeof(AudioManager)).GetComponent<AudioManager>();
        sounds.SoundShotgunShoot = new AudioClip { name = "shotgun" };
        sounds.SoundRocketShoot = new AudioClip { name = "rocket" };
        sounds.SoundLaserShoot = new AudioClip { name = "laser" };
        LevelsController levels = Obj("LevelsController", null, null, 0, 0, typeof(LevelsController)).GetComponent<LevelsController>();
        // LevelsController.LevelMenu shows or hides this object.
        levels.LevelsMenu = Obj("LevelMenu", null, null, 0, 0);

        UI ui = Obj("UI", null, null, 0, 0, typeof(UI)).GetComponent<UI>();
        ui.PauseMenu = Obj("PauseMenu", null, ui.transform, 0, 0);
        ui.PauseButtons = Obj("PauseButtons", null, ui.transform, 0, 0);
        ui.PauseExits = Obj("PauseExits", null, ui.transform, 0, 0);
        ui.Interface = Obj("Interface", null, ui.transform, 0, 0);
        // Interface stays inactive until UI.InterfaceOn, and Report prints the pause line only
        // while it is active.
        ui.Interface.SetActive(false);
        // The distance map, lives text and level label are children of Interface, so they are
        // hidden along with it.
        ui.DistanceMap = Part<Image>("DistanceMap", ui.Interface.transform);
        ui.LivesText = Part<Text>("LivesText", ui.Interface.transform);
        ui.Hint = Obj("Hint", null, ui.transform, 0, 0);
        ui.AModeLabel = Part<Text>("AModeLabel", ui.Interface.transform);
        ui.AModeHint = Obj("AModeHint", null, ui.transform, 0, 0);
        ui.Label = Obj("Label", null, ui.transform, 0, 0);
        ui.LabelTitle = Part<Text>("LabelTitle", ui.Label.transform);
        ui.LabelText = Part<Text>("LabelText", ui.Label.transform);

        // The banner component exists only in the game scene and hangs on this scene's loading
        // screen.
        Screen(false).admob = Obj("admob", null, null, 0, 0, typeof(AdMobPlugin));

        GameObject lines = Obj("RoadLines", null, null, 0, 0);
        // Line1 to Line4 are placed at y -6, -2, 2 and 6.
        for (int ii = 0; ii < 4; ii++) Obj("Line" + (ii + 1), null, lines.transform, 0, Lanes[ii]);
        Obj("InverterEffects", "InverterEffects", null, 0, 0);
        PlayerManager player = Obj("PlayerManager", null, null, 0, 0, typeof(PlayerManager)).GetComponent<PlayerManager>();
        player.CanRoadLineCorrect = true;
        player.CanRotate = true;
        player.speed_inertia_move = 0.24f;
        player.maxVerticalSpeed = 20;
        player.minVerticalSpeed = 5;
        // With one life, the first harmful trigger takes CurrentLives to 0 in Collisions.
        player.MaxLives = 1;

        // The turtle starts at x -20, at the height of lane 2 (y -2).
        TurtleAI turtle = Obj("TurtleAI", null, null, -20, Lanes[1], typeof(TurtleAI)).GetComponent<TurtleAI>();
        // TurtleResume repeats Shot every 3 seconds, each one calling GenerateBulletObstacles.
        turtle.ShotInterval = 3;
        // Each character's collider is switched on by PlayerManager.RestartInvoke when it is played.
        Obj("Turtle", "Turtle", turtle.transform, 0, 0, typeof(MeshRenderer), typeof(Collider), typeof(Collisions)).GetComponent<Collider>().enabled = false;
        // Three weapon spawn points, 2 units ahead of the turtle, each tagged for its weapon.
        Obj("SpawnShotgun", "BulletSpawnShotgun", turtle.transform, 2, 0);
        Obj("SpawnRocket", "BulletSpawnRocket", turtle.transform, 2, 0.5f);
        Obj("SpawnLaser", "BulletSpawnLaser", turtle.transform, 2, -0.5f);

        LevelGenerator generator = Obj("LevelGenerator", null, null, 0, 0, typeof(LevelGenerator)).GetComponent<LevelGenerator>();
        generator.scrollSpeed = 0.2f;
        generator.Character = Character;
        // The Spawner sits at x 30; Obstacles.Update puts an obstacle back once it passes x -30,
        // the mirror of this point.
        generator.Spawner = Obj("Spawner", null, null, 30, 0).transform;
        generator.sky_renderer = Part<MeshRenderer>("Sky", null);
        generator.land_renderer = Part<MeshRenderer>("Land", null);
        generator.clouds_renderer = Part<MeshRenderer>("Clouds", null);
        generator.sun_renderer = Part<MeshRenderer>("Sun", null);
        generator.montains_renderer = Part<MeshRenderer>("Montains", null);
        generator.sky_textures = Textures("sky");
        generator.land_textures = Textures("land");
        generator.clouds_textures = Textures("clouds");
        generator.sun_textures = Textures("sun");
        generator.montains_textures = Textures("montains");
        generator.HD_montains_textures = Textures("HD montains");
        generator.LOW_montains_textures = Textures("low montains");
        generator.Setka = Obj("Setka", null, null, 0, 0);
        for (int level = 1; level <= 20; level++)
            typeof(LevelGenerator).GetField("level_" + level).SetValue(generator, LevelObstacles("L" + level));
        // The list played by levels outside 1 to 20.
        generator.stupid_obstacles_default = LevelObstacles("Default");
        // Pool sizes are 3 shots, 2 rockets and 2 fire bullets.
        generator.classic_bullets = Bullets("Shot", 3);
        generator.rockets = Bullets("Rocket", 2);
        generator.fire_bullets = Bullets("Fire", 2);

        GameObject prefab = Obj("Player", "Player", null, 5, 0, typeof(Collider), typeof(AudioSource), typeof(Collisions));
        prefab.transform.localScale = new Vector3(2, 2, 1);
        // The prefab's collider starts off, and so does the Turtle's.
        prefab.GetComponent<Collider>().enabled = false;
        Obj("Char_Lemurzin_Invert", null, prefab.transform, 0, 0, typeof(MeshRenderer));
        Obj("Propeller_Invert", null, prefab.transform, 0, 0, typeof(MeshRenderer));
        Obj("Char_Lemurzin", null, prefab.transform, 0, 0, typeof(MeshRenderer), typeof(Animator));
        Obj("Propeller", null, prefab.transform, 0, 0, typeof(MeshRenderer));
        // The prefab is passed to Engine.KeepOutOfScene before it is stored as PlayerPrefab.
        Engine.KeepOutOfScene(prefab);
        generator.PlayerPrefab = prefab;

        GameObject rockfall = Obj("Rockfall", null, null, -12, 0);
        for (int ii = 1; ii <= 5; ii++)
        {
            // Rockfall's children sit at world x -10, -8, -6, -4 and -2, at y 10. Their names
            // Stalaktit1 to Stalaktit5 match Collisions.Harmful.
            StalaktitEvents stalaktit = Obj("Stalaktit" + ii, null, rockfall.transform, ii * 2, 10, typeof(MeshRenderer), typeof(Collider), typeof(Animator), typeof(StalaktitEvents)).GetComponent<StalaktitEvents>();
            stalaktit.NumberStalaktit = ii;
            // Stalactites 1, 3 and 5 use CoordDestroy; 2 and 4 use TimeDestroy.
            stalaktit.behavior = ii % 2 == 1 ? StalaktitEvents.Behavior.CoordDestroy : StalaktitEvents.Behavior.TimeDestroy;
        }

        // Nothing is bought here: its flags stay off unless a test turns them on.
        Obj("PaidContent", null, null, 0, 0, typeof(PaidContent));
    }

    /// <summary>
    /// A swarm at the height of the player's starting lane, balloons and a jumper, waiting at the
    /// Spawner. The root's tag says how it moves; its harmful part is tagged Obstacles.
    /// </summary>
    static List<GameObject> LevelObstacles(string level)
    {
        GameObject swarm = Obj(level + " Swarm", "Swarm", null, 30, Lanes[1], typeof(Obstacles));
        // Collisions matches by name, so this child named "Swarm" is what hurts, not the root that
        // carries the Swarm tag.
        Transform hive = Obj("Swarm", "Obstacles", swarm.transform, 0, 0, typeof(Collider)).transform;
        hive.localScale = new Vector3(2, 2, 1);
        Obj("Hive", null, hive, 0, 0, typeof(MeshRenderer));
        Obj("ExplosionParticle", null, hive, 0, 0, typeof(ParticleSystem));

        // The balloons and the jumper start at y -5, below the lowest lane but one.
        GameObject balloons = Obj(level + " Slow", "Slow", null, 30, -5, typeof(Obstacles));
        Transform slow = Obj("Slow", "Obstacles", balloons.transform, 0, 0, typeof(Collider), typeof(MeshRenderer)).transform;
        foreach (string name in new[] { "ExplosionParticle0", "ExplosionParticleShar1", "ExplosionParticleShar2", "ExplosionParticleShar3", "ExplosionParticleShar4" })
            Obj(name, null, slow, 0, 0, typeof(ParticleSystem));

        GameObject jumper = Obj(level + " Jumper", "Jumper", null, 30, -5, typeof(Obstacles));
        Transform monkey = Obj("Jumper", "Obstacles", jumper.transform, 0, 0, typeof(Collider), typeof(MeshRenderer)).transform;
        foreach (string name in new[] { "ExplosionParticle0", "ExplosionParticleGrenade1", "ExplosionParticleGrenade2" })
            Obj(name, null, monkey, 0, 0, typeof(ParticleSystem));
        // The list order is swarm, balloons, jumper.
        return new List<GameObject> { swarm, balloons, jumper };
    }

    /// <summary>A pool of bullets; each flies as its child Bullet.</summary>
    static List<GameObject> Bullets(string weapon, int count)
    {
        List<GameObject> pool = new List<GameObject>();
        for (int ii = 0; ii < count; ii++)
        {
            // Bullets wait at y -100. Their root is tagged Bullet, which Obstacles.Update skips;
            // the child named "Bullet" is the harmful part.
            GameObject bullet = Obj(weapon + ii, "Bullet", null, 0, -100, typeof(Obstacles));
            Obj("Bullet", "Obstacles", bullet.transform, 0, 0, typeof(Collider), typeof(MeshRenderer), typeof(Animator));
            pool.Add(bullet);
        }
        return pool;
    }
}
