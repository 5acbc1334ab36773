using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player and Unity would: example/'s scenes, the frame loop, the presses.
/// </summary>
static class Play
{
    public static void Fresh(ModesManager.GameMode mode = ModesManager.GameMode.AlexeeseMode, ModesManager.TypeBuild build = ModesManager.TypeBuild.Dev)
    {
        Engine.Reset();
        Scenes.Mode = mode;
        Scenes.Build = build;
        Scenes.Register();
        Advertisement.isShowing = false;
        LanguageManager.Instance.ChangeLanguage("en");
    }

    public static void Run(float seconds)
    {
        double end = Engine.Seconds + seconds;
        while (Engine.Seconds + 1e-6 < end) Engine.Frame();
    }

    public static void Until(Func<bool> done, float limit = 60)
    {
        double end = Engine.Seconds + limit;
        while (!done() && Engine.Seconds < end) Engine.Frame();
        Assert.True(done());
    }

    /// <summary>The game scene, loaded as the intro's count loads it.</summary>
    public static void Game(ModesManager.GameMode mode = ModesManager.GameMode.AlexeeseMode)
    {
        Fresh(mode);
        Application.LoadLevel("game");
        Engine.Frame();
        Until(() => LoadScreen.Instance.TapTextShow && LoadScreen.Instance.isShowScreen);
    }

    /// <summary>The tap, the level click once the menu takes clicks.</summary>
    public static void Click(int level)
    {
        LoadScreen.Instance.TapScreenClick();
        Until(() => LevelsController.Instance.MouseHandlerOn);
        LevelsController.Instance.LevelClick(level);
    }

    /// <summary>Clicks the level and waits until it runs.</summary>
    public static void Level(int level)
    {
        Click(level);
        Until(() => !LoadScreen.Instance.isShowScreen && PlayerManager.Instance.Prey);
    }

    public static GameObject Player
    {
        get { return GameObject.FindWithTag("Player"); }
    }

    public static void Press(params bool[] ups)
    {
        foreach (bool up in ups)
        {
            if (up) PlayerManager.Instance.MovingUp(); else PlayerManager.Instance.MovingDown();
            Run(0.5f);
        }
    }
}
