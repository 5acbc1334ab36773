/*
 * Checks game rules by driving Play's simulated frame loop. Each test starts from a fresh engine
 * through Play.Game or Play.Fresh, presses, clicks or runs frames, then asserts on the singletons'
 * state. The tests share static singletons and Engine time, so they must not overlap; test
 * parallelization is disabled for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Mode = ModesManager.GameMode;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// These getters read Instance on every access instead of caching it, so each one refers to the
    /// instance live at that moment.
    /// </summary>
    static LevelGenerator Generator { get { return LevelGenerator.Instance; } }
    static LoadScreen Screen { get { return LoadScreen.Instance; } }

    /// <summary>
    /// A Dev build loads nothing, and neither does a Release build whose SelectLangOn flag is set.
    /// A Release build with the flag off loads load_game.
    /// </summary>
    [Theory]
    [InlineData(ModesManager.TypeBuild.Dev, false, null)]
    [InlineData(ModesManager.TypeBuild.Release, true, null)]
    [InlineData(ModesManager.TypeBuild.Release, false, "load_game")]
    public void BuildTypeDecidesTheLanguageChoice(ModesManager.TypeBuild build, bool inspector, string loaded)
    {
        Play.Fresh(build: build);
        // The flag is set before the single frame that runs the scene, so that frame reads it.
        Scenes.Language().SelectLangOn = inspector;
        Engine.Frame();
        Assert.Equal(loaded, Application.loadedLevelName);
    }

    /// <summary>
    /// Each mode has its own time from the level click until the load screen hides, within a 0.03 s
    /// tolerance. Only Nordaren mode leaves AdsOn false.
    /// </summary>
    [Theory]
    [InlineData(Mode.AlexeeseMode, 19.8)]
    [InlineData(Mode.NordarenMode, 1.25)]
    [InlineData(Mode.pcPremium, 1.25)]
    [InlineData(Mode.pcFree, 4.95)]
    public void ModesCountAtTheirOwnSpeed(Mode mode, double seconds)
    {
        Play.Game(mode);
        Play.Click(1);
        // Timing starts only after Click returns, so the wait for MouseHandlerOn is not counted.
        // The 21 s limit is above the longest expected time of 19.8 s.
        double start = Engine.Seconds;
        Play.Until(() => !Screen.isShowScreen, 21);
        Assert.InRange(Engine.Seconds - start, seconds - 0.03, seconds + 0.03);
        Assert.Equal(mode != Mode.NordarenMode, Screen.AdsOn);
    }

    /// <summary>
    /// In the free mode, clicking the level at MyAdsLevelLimit keeps the load screen and the lock
    /// image for 5 s only when the ads type is "Ads". The other two types let the level load.
    /// </summary>
    [Theory]
    [InlineData("Ads", true)]
    [InlineData("AdsOff", false)]
    [InlineData("Premium", false)]
    public void FreeBuildLocksLevelsFromTheLimit(string adsType, bool locked)
    {
        Play.Game(Mode.pcFree);
        MyAds.Instance.MyAdsType = adsType;
        Play.Click(MyAds.Instance.MyAdsLevelLimit);
        Assert.Equal(locked, MyAds.Instance.MyAdsImage.activeInHierarchy);
        Play.Run(5);
        Assert.Equal(locked, Screen.isShowScreen);
        Assert.Equal(locked, MyAds.Instance.MyAdsImage.activeInHierarchy);
        if (locked) Assert.Equal("This level is not available in the free version", Screen.LoadingText.text);
    }

    [Fact]
    public void CountFreezesWhileAVideoAdShows()
    {
        Play.Game();
        Play.Click(1);
        // After 1.1 s the text reads 5%. While a video shows, 30 s pass with no change, and 0.2 s
        // after the video ends the count has moved one step.
        Play.Run(1.1f);
        Assert.Equal("Loading 5%", Screen.LoadingText.text);
        Advertisement.isShowing = true;
        Play.Run(30);
        Assert.Equal("Loading 5%", Screen.LoadingText.text);
        Advertisement.isShowing = false;
        Play.Run(0.2f);
        Assert.Equal("Loading 6%", Screen.LoadingText.text);
    }

    [Theory]
    [InlineData(1, LevelsController.TypeLevel.Africa, TurtleAI.WeaponType.Shotgun)]
    [InlineData(10, LevelsController.TypeLevel.Africa, TurtleAI.WeaponType.Rocket)]
    [InlineData(11, LevelsController.TypeLevel.SouthAmerica, TurtleAI.WeaponType.FireShotgan)]
    [InlineData(20, LevelsController.TypeLevel.SouthAmerica, TurtleAI.WeaponType.Shotgun)]
    [InlineData(21, LevelsController.TypeLevel.FreeplayMode, TurtleAI.WeaponType.Shotgun)]
    public void LevelBandsSetRegionWeaponAndList(int level, LevelsController.TypeLevel region, TurtleAI.WeaponType weapon)
    {
        Play.Game(Mode.NordarenMode);
        Play.Level(level);
        Assert.Equal(region, LevelsController.Instance.typeLevel);
        Assert.Equal(weapon, TurtleAI.Instance.weaponType);
        // The region's enum value indexes this array, so the order freeplay, Africa, South America
        // must match the enum's integer values.
        Assert.Equal("land " + new[] { "freeplay", "Africa", "South America" }[(int)region], Generator.land_renderer.material.mainTexture.name);
        // Levels above 20 expect the default obstacle list. Levels up to 20 expect the field named
        // level_N, read by reflection, so each such level needs a public field of that name.
        Assert.Equal(level > 20 ? Generator.stupid_obstacles_default : typeof(LevelGenerator).GetField("level_" + level).GetValue(Generator), Generator.stupid_obstacles);
    }

    /// <summary>
    /// Starting a level rotates both pools left by one, so [a,b,c] becomes [b,c,a].
    /// bullets_obstacles ends equal to the classic-bullet pool as it was before the rotation.
    /// </summary>
    [Fact]
    public void EachLevelStartTurnsTheBulletPools()
    {
        Play.Game();
        GameObject[] shots = Generator.classic_bullets.ToArray(), rockets = Generator.rockets.ToArray();
        Play.Level(1);
        Assert.Equal(shots.Skip(1).Append(shots[0]), Generator.classic_bullets);
        Assert.Equal(rockets.Skip(1).Append(rockets[0]), Generator.rockets);
        Assert.Equal(shots, Generator.bullets_obstacles);
    }

    [Fact]
    public void BalloonsSwingInTheirBandAndTheJumperIsClamped()
    {
        Play.Game();
        Play.Level(1);
        Play.Press(true, true);
        Transform balloons = Generator.level_1[1].transform, jumper = Generator.level_1[2].transform;
        float low = 0, high = 0, jumperLow = 0, jumperHigh = -5, before = 0;
        // The loop is capped at 1500 frames. It stops once no obstacles remain and the jumper's x
        // is at most 10.
        for (int frame = 0; frame < 1500 && (Generator.stupid_obstacles.Count > 0 || jumper.position.x > 10); frame++)
        {
            before = jumper.position.y;
            Engine.Frame();
            // Past an edge, the jumper is put back on it before it turns.
            if (before < -5) Assert.Equal(-5 + 26 * Engine.FrameTime, jumper.position.y, 4);
            if (before > 15) Assert.Equal(15 - 26 * Engine.FrameTime, jumper.position.y, 4);
            // Extremes count only while an object's x is below 30.
            if (balloons.position.x < 30) { low = System.Math.Min(low, balloons.position.y); high = System.Math.Max(high, balloons.position.y); }
            if (jumper.position.x < 30) { jumperLow = System.Math.Min(jumperLow, jumper.position.y); jumperHigh = System.Math.Max(jumperHigh, jumper.position.y); }
        }
        // The balloons sweep from about -11 up to about 1.2. The jumper overshoots its -5..15
        // edges by at most 0.6 before it is put back.
        Assert.InRange(low, -11.2f, -11f);
        Assert.InRange(high, 1f, 1.2f);
        Assert.InRange(jumperLow, -5.6f, -5.01f);
        Assert.InRange(jumperHigh, 15.01f, 15.6f);
    }

    [Fact]
    public void InvertedAndBlockedControls()
    {
        Play.Game();
        Play.Level(1);
        Transform player = Play.Player.transform;
        // With inverted controls, an up press leaves the player on Lanes[0].
        UI.Instance.ControlInverted = true;
        Play.Press(true);
        Assert.Equal(Scenes.Lanes[0], player.position.y);
        UI.Instance.ControlInverted = false;
        PlayerManager.Instance.BlockUp = true;
        Play.Press(true);
        Assert.Equal(Scenes.Lanes[0], player.position.y);
        PlayerManager.Instance.BlockUp = false;
        // This unblocked up press moves the player to Lanes[1]. The blocked down press that
        // follows must leave it there.
        Play.Press(true);
        PlayerManager.Instance.BlockDown = true;
        Play.Press(false);
        Assert.Equal(Scenes.Lanes[1], player.position.y);
        PlayerManager.Instance.BlockDown = false;
        // At half time scale, a down press followed by the 0.5 s run still leaves the player on
        // Lanes[1].
        Time.timeScale = 0.5f;
        Play.Press(false);
        Assert.Equal(Scenes.Lanes[1], player.position.y);
    }
}
