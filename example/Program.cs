/*
 * Drives one scripted play-through from the command-line arguments. It builds the first scene,
 * then alternates engine frames with the presses a player would make: language, tap, level, lane
 * moves, then pause, restart, quit to menu and quit. Before each press it waits for the state that
 * press needs. After every frame, Report reads the game's singletons and passes lines to Say. Say
 * prints a line only when that key's text differs from the last one printed, so the output lists
 * changes. The static fields persist for the whole run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: Unity's part. It builds the scenes, runs the frames, presses what a player would
/// press and prints a line for each change a screen would show.
/// Arguments: [en|ru] [level] [moves of u and d] [ModesManager.GameMode] [LevelGenerator.GameCharacter].
/// </summary>
public static class Program
{
    /// <summary>
    /// The last line printed for each report key; Say compares against it.
    /// </summary>
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// The Player-tagged object seen at the previous Report.
    /// </summary>
    static GameObject player;
    static int players;

    public static void Main(string[] args)
    {
        string language = args.Length > 0 ? args[0] : "en";
        // int.Parse throws on a non-numeric level; the range is not checked here, and
        // LevelsController makes levels outside 1 to 20 freeplay.
        int level = args.Length > 1 ? int.Parse(args[1]) : 1;
        string moves = args.Length > 2 ? args[2] : "";
        // Enum.Parse throws on a name outside the enum; Mode and Character must be set before any
        // scene is built, because the builders read them.
        if (args.Length > 3) Scenes.Mode = Enum.Parse<ModesManager.GameMode>(args[3]);
        if (args.Length > 4) Scenes.Character = Enum.Parse<LevelGenerator.GameCharacter>(args[4]);
        bool hunter = Scenes.Character == LevelGenerator.GameCharacter.Hunter;

        // Reset comes before Register, and Register before any scene load.
        Engine.Reset();
        Scenes.Register();
        SelectLang select = Scenes.Language();
        Run(Engine.FrameTime);
        if (language == "ru") select.Russian(); else select.English();
        // Instance is tested first because the loading screen may not exist yet.
        RunUntil(() => LoadScreen.Instance && LoadScreen.Instance.TapTextShow && LoadScreen.Instance.isShowScreen);
        LoadScreen.Instance.TapScreenClick();
        RunUntil(() => LevelsController.Instance.MouseHandlerOn);
        LevelsController.Instance.LevelClick(level);
        // The level counts as started once the loading screen is hidden and PlayerManager.Prey is
        // set.
        RunUntil(() => !LoadScreen.Instance.isShowScreen && PlayerManager.Instance.Prey);
        double start = Engine.Seconds;
        for (int ii = 0; ii < moves.Length; ii++)
        {
            char move = moves[ii];
            if (move == 'u') PlayerManager.Instance.MovingUp();
            if (move == 'd') PlayerManager.Instance.MovingDown();
            // Each move takes one second: half before its height is read and half after, so "uud"
            // takes 3 s.
            Run(0.5f);
            Say("height", "press " + (ii + 1) + ": " + (hunter ? "turtle" : "player") + " at y " + GameObject.FindWithTag(hunter ? "Turtle" : "Player").transform.position.y.ToString("0.0") + " after " + move);
            Run(0.5f);
        }
        // Fills out 30 s from the level's start; after "uud" it runs 27 s more. If the moves took
        // longer, the value is negative and RunUntil returns without a frame.
        Run((float)(start + 30 - Engine.Seconds));
        Transform rockfall = GameObject.Find("Rockfall").transform;
        for (int ii = 0; ii < rockfall.childCount; ii++) rockfall.GetChild(ii).GetComponent<StalaktitEvents>().StopAnim();
        Run(7);
        // While paused, Time.timeScale is 0, so frames are counted with Frames instead of timed
        // with Run.
        UI.Instance.PauseClick();
        Frames(10);
        UI.Instance.ContinueClick();
        Run(2);
        UI.Instance.PauseClick();
        Frames(10);
        UI.Instance.RestartClick();
        Run(2);
        UI.Instance.PauseClick();
        Frames(10);
        UI.Instance.QuitToMenuClick();
        RunUntil(() => LevelsController.Instance.LevelMenuVisible);
        UI.Instance.QuitClick();
        // The run ends when the quit_game scene, which builds nothing, is loaded.
        RunUntil(() => Application.loadedLevelName == "quit_game");
    }

    static void Run(float seconds)
    {
        double end = Engine.Seconds + seconds;
        // The 1e-6 margin lets a total that falls a rounding error short of end still count as
        // reached.
        RunUntil(() => Engine.Seconds + 1e-6 >= end);
    }

    /// <summary>Frames, whatever game time they take; none while time stands still.</summary>
    static void Frames(int count)
    {
        for (int ii = 0; ii < count; ii++)
        {
            Engine.Frame();
            Report();
        }
    }

    static void RunUntil(Func<bool> done)
    {
        // done is checked before each frame, so a condition that is already true runs no frame;
        // one that never comes true never returns.
        while (!done())
        {
            Engine.Frame();
            Report();
        }
    }

    static void Say(string what, string line)
    {
        string before;
        // A null line is stored but not printed, so after it the same text prints again. This is
        // how a stalactite that falls twice is reported twice.
        if (shown.TryGetValue(what, out before) && before == line) return;
        shown[what] = line;
        // The time is padded to seven characters, for example "  12.50s  level ...".
        if (line != null) Console.WriteLine(Engine.Seconds.ToString("0.00").PadLeft(7) + "s  " + line);
    }

    static void Report()
    {
        // Reports the name of the loaded scene.
        if (Application.loadedLevelName != null) Say("scene", "scene " + Application.loadedLevelName + " loaded");
        LoadScreen screen = LoadScreen.Instance;
        if (screen && screen.LoadingText.text != "") Say("screen", "loading screen: " + (screen.LoadingText.enabled ? screen.LoadingText.text : "hidden"));
        // The lines below need the game scene's objects, and LevelGenerator exists only there.
        if (!LevelGenerator.Instance) return;
        LevelsController levels = LevelsController.Instance;
        Say("level", "level " + levels.CurrentLevel + " in " + levels.typeLevel + ", weapon " + TurtleAI.Instance.weaponType);
        Say("obstacles", LevelGenerator.Instance.stupid_obstacles.Count + " obstacles to come, distance map " + UI.Instance.DistanceMap.fillAmount.ToString("0.00"));
        AudioSource sounds = AudioManager.Instance.GetComponent<AudioSource>();
        // The oneShots count is part of the text, so a repeat of the same clip still prints a new
        // line.
        if (sounds.lastOneShot) Say("shot", "shot " + sounds.oneShots + ": " + sounds.lastOneShot.name);
        if (UI.Instance.LivesText.text != "") Say("lives", "lives " + UI.Instance.LivesText.text);
        if (UI.Instance.Interface.activeInHierarchy) Say("pause", "pause menu " + (UI.Instance.PauseMenu.activeInHierarchy ? "shown" : "hidden") + ", time scale " + Time.timeScale);
        Transform rockfall = GameObject.Find("Rockfall").transform;
        for (int ii = 0; ii < rockfall.childCount; ii++)
        {
            StalaktitEvents stalaktit = rockfall.GetChild(ii).GetComponent<StalaktitEvents>();
            string state = stalaktit.GetComponent<Animator>().state;
            // An Animator state of "Start" prints the stalactite's height, any other state prints
            // "falls", and no state prints nothing.
            Say(stalaktit.name, state == null ? null : "stalactite " + stalaktit.NumberStalaktit + (state == "Start" ? " back at y " + stalaktit.transform.position.y.ToString("0.0") : " falls"));
        }
        AdMobPlugin banner = AdMobPlugin.Instance;
        if (banner.loaded) Say("banner", "banner " + banner.configuredSize + " loaded" + (banner.shown ? " shown" : " hidden"));
        GameObject now = GameObject.FindWithTag("Player");
        // player starts null, so the first player seen is reported as restart 1.
        if (now != player && now) Say("player", "restart " + ++players + ": a new player, scroll speed " + LevelGenerator.Instance.scrollSpeed);
        // Updated on every Report, including to null, so a later new object counts as another
        // restart.
        player = now;
    }
}
