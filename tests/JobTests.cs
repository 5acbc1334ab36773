/*
 * Drives the game through one scenario at a time, frame by frame, then asserts on the state that
 * the stubbed components keep: texts, positions, flags and one-shot sound counts. Each scenario
 * that plays begins with Play.Fresh or Play.Game. Game time advances in frames of 0.02 s, so
 * timing checks use ranges, such as 6.98 to 7.1 s, that allow a frame or so of slack. The store
 * catalogue test needs no scene and builds PaidAssets directly.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>One short test a job, through the scenes as example/ builds them.</summary>
public class JobTests
{
    /// <summary>
    /// Inside this class, Screen names the LoadScreen singleton and hides UnityEngine.Screen, so
    /// each Screen below is the game's load screen.
    /// </summary>
    static LevelGenerator Generator { get { return LevelGenerator.Instance; } }
    static LoadScreen Screen { get { return LoadScreen.Instance; } }

    [Fact]
    public void LanguageChoiceSwitchesTextsAndLoadsTheIntro()
    {
        Play.Fresh();
        SelectLang select = Scenes.Language();
        // One frame with no choice made must leave the level unloaded, so the language scene waits
        // for a button press.
        Engine.Frame();
        Assert.Null(Application.loadedLevelName);
        select.Russian();
        // Choosing a language hides both buttons at once, before any frame runs.
        Assert.False(select.EnglishBtn.activeInHierarchy || select.RussianBtn.activeInHierarchy);
        Engine.Frame();
        Engine.Frame();
        // The intro is expected two frames after the choice, with the loading text already in
        // Russian at 0%.
        Assert.Equal("load_game", Application.loadedLevelName);
        Assert.Equal("Загрузка 0%", Screen.LoadingText.text);

        // With the MPC build, the language scene skips the choice and loads the intro after a
        // single frame.
        Play.Fresh(build: ModesManager.TypeBuild.MPC);
        Scenes.Language();
        Engine.Frame();
        Assert.Equal("load_game", Application.loadedLevelName);
    }

    [Fact]
    public void IntroPlaysTheMovieThenCountsToTheGame()
    {
        Play.Fresh();
        Application.LoadLevel("load_game");
        Engine.Frame();
        Engine.Frame();
        MovieController movie = (MovieController)Object.FindObjectOfType(typeof(MovieController));
        AudioSource sound = movie.MainCamera.GetComponent<AudioSource>();
        // After Play.Run(1.98f) the movie has not started, and one more 0.02 s frame later it is
        // playing. Its sound then plays through the camera's AudioSource, and the movie is on the
        // renderer's material.
        Play.Run(1.98f);
        Assert.False(movie.IntroMovie.isPlaying);
        Engine.Frame();
        Assert.True(movie.IntroMovie.isPlaying && sound.isPlaying);
        Assert.Same(movie.IntroMovie.audioClip, sound.clip);
        Assert.Same(movie.IntroMovie, movie.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.Equal(0.882f, movie.MainCamera.GetComponent<Camera>().backgroundColor.r);
        Assert.False(Screen.isShowScreen);
        // The load screen shows only once the movie's whole duration has run. The game level must
        // then follow within 3 s, about 7 s of game time in all.
        Play.Run(movie.IntroMovie.duration);
        Assert.True(Screen.isShowScreen);
        Play.Until(() => Application.loadedLevelName == "game", 3);
        Assert.InRange(Engine.Seconds, 6.98, 7.1);
    }

    [Fact]
    public void TapLevelClickAndCountStartTheLevel()
    {
        Play.Game();
        Assert.Equal("Tap the screen", Screen.LoadingText.text);
        // A level click right after the tap is ignored, which leaves CurrentLevel at 0. The same
        // click 0.2 s later is taken: it hides the level menu and starts the loading text at 0%.
        Screen.TapScreenClick();
        Assert.False(Screen.isShowScreen);
        LevelsController.Instance.LevelClick(3);
        Assert.Equal(0, LevelsController.Instance.CurrentLevel);
        Play.Run(0.2f);
        LevelsController.Instance.LevelClick(3);
        Assert.False(LevelsController.Instance.LevelsMenu.activeInHierarchy);
        Assert.Equal("Loading 0%", Screen.LoadingText.text);
        // About 19.7 s of loading ends on the load screen with the generator paused. After 0.2 s
        // more, play begins with the hint and the interface shown, and the hint is gone 3.1 s
        // after that.
        Play.Run(19.7f);
        Assert.True(Screen.isShowScreen && Generator.paused);
        Play.Run(0.2f);
        Assert.False(Screen.isShowScreen || Generator.paused);
        Assert.True(UI.Instance.Hint.activeInHierarchy && UI.Instance.Interface.activeInHierarchy);
        Play.Run(3.1f);
        Assert.False(UI.Instance.Hint.activeInHierarchy);
    }

    [Fact]
    public void PauseMenuStopsTimeThenContinuesRestartsOrLeaves()
    {
        Play.Game();
        Play.Level(1);
        UI ui = UI.Instance;
        AudioSource audio = AudioManager.Instance.GetComponent<AudioSource>();
        Transform swarm = Generator.level_1[0].transform;
        Play.Run(2.8f);
        float swarmX = swarm.position.x, playerY = Play.Player.transform.position.y;
        ui.PauseClick();
        PlayerManager.Instance.MovingUp();
        // The loop runs 50 frames, or 1 s at the frame time, while paused. The tuple compares the
        // swarm's x, the player's y and the one-shot count against the values taken before the
        // pause, so a move up or a sound during the pause fails it.
        for (int ii = 0; ii < 50; ii++) Engine.Frame();
        Assert.Equal((swarmX, playerY, 0), (swarm.position.x, Play.Player.transform.position.y, audio.oneShots));
        Assert.True(ui.PauseMenu.activeInHierarchy && ui.PauseButtons.activeInHierarchy && ui.PauseExits.activeInHierarchy && AdMobPlugin.Instance.shown);
        ui.ContinueClick();
        Assert.False(ui.PauseMenu.activeInHierarchy || ui.PauseButtons.activeInHierarchy || ui.PauseExits.activeInHierarchy || AdMobPlugin.Instance.shown);
        Play.Run(0.3f);
        // After Continue and 0.3 s, the swarm has moved left and exactly one one-shot sound has
        // played.
        Assert.True(swarm.position.x < swarmX && audio.oneShots == 1);

        ui.PauseClick();
        // Restart must reload level 1's obstacle list, put the swarm back at x = 30 and leave time
        // at scale 1, with input working again 0.1 s later.
        ui.RestartClick();
        Assert.Equal(Generator.level_1, Generator.stupid_obstacles);
        Assert.Equal((30f, 1f), (swarm.position.x, Time.timeScale));
        Assert.False(ui.PauseMenu.activeInHierarchy || ui.EscapeBlock);
        Play.Run(0.1f);
        Play.Press(true);
        Assert.Equal(Scenes.Lanes[2], Play.Player.transform.position.y);

        ui.PauseClick();
        ui.QuitToMenuClick();
        // A second PauseClick during the quit to menu is expected to do nothing: time stays at
        // scale 1 and the pause menu stays shut.
        ui.PauseClick();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ui.PauseMenu.activeInHierarchy);
        // The level menu must come back within 21 s, with mouse handling on and both load-screen
        // flags cleared.
        Play.Until(() => LevelsController.Instance.LevelMenuVisible, 21);
        Assert.True(LevelsController.Instance.LevelsMenu.activeInHierarchy && LevelsController.Instance.MouseHandlerOn);
        Assert.False(Screen.ThisIsQuitToMenu || Screen.isShowScreen);
        Play.Level(1);
        ui.PauseClick();
        ui.QuitClick();
        // Quitting keeps time at scale 1 and shows the quitting text until the quit_game level
        // loads, within 9 s.
        Assert.Equal((1f, "Quitting..."), (Time.timeScale, Screen.LoadingText.text));
        Play.Until(() => Application.loadedLevelName == "quit_game", 9);
    }

    [Fact]
    public void BannersLoadCentralThenPauseAndShowOnlyWithAds()
    {
        Play.Game();
        AdMobPlugin banner = AdMobPlugin.Instance;
        Assert.True(banner.loaded);
        Assert.Equal(AdSize.IAB_MRECT, banner.configuredSize);
        Assert.Equal(AdVerticalPosition.CENTER_VERTICAL, banner.configuredPosition);
        Play.Level(1);
        // The banner is still the medium rectangle 0.26 s into the level and is a leaderboard by
        // 0.30 s, loaded but not shown. ShowBanner then shows it only while AdsOn is true.
        Play.Run(0.26f);
        Assert.Equal(AdSize.IAB_MRECT, banner.configuredSize);
        Play.Run(0.04f);
        Assert.Equal(AdSize.IAB_LEADERBOARD, banner.configuredSize);
        Assert.True(banner.loaded && !banner.shown);
        Screen.ShowBanner();
        Assert.True(banner.shown);
        Screen.HideBanner();
        Screen.AdsOn = false;
        Screen.ShowBanner();
        Assert.False(banner.shown);
    }

    [Fact]
    public void LevelRunsItsObstaclesOneAfterAnother()
    {
        Play.Game();
        Play.Level(7);
        Play.Press(true);
        Assert.Equal(Generator.level_7, Generator.stupid_obstacles);
        Assert.Equal(TurtleAI.WeaponType.Rocket, TurtleAI.Instance.weaponType);
        Assert.Equal("sky Africa", Generator.sky_renderer.material.mainTexture.name);
        Assert.Equal("HD montains Africa", Generator.montains_renderer.material.mainTexture.name);
        Assert.True(Generator.land_renderer.sharedMaterial.mainTextureOffset.x > 0.03f);
        Transform swarm = Generator.level_7[0].transform, balloons = Generator.level_7[1].transform;
        // The swarm holds at x = 30 for 1.4 s and has moved left by 1.6 s. Once one obstacle is
        // left, the swarm is back at 30 and the distance map reads two thirds, to three decimals.
        Play.Run(1.4f);
        Assert.Equal(30f, swarm.position.x);
        Play.Run(0.2f);
        Assert.True(swarm.position.x < 30f);
        Play.Until(() => Generator.stupid_obstacles.Count == 1, 8);
        Assert.Equal(30f, swarm.position.x);
        Assert.Equal(2f / 3, UI.Instance.DistanceMap.fillAmount, 3);
        Play.Run(0.1f);
        float x = balloons.position.x;
        Assert.True(x < 30f);
        // Pause keeps the balloons still for a whole second, and after Resume they move left
        // again.
        Generator.Pause();
        Play.Run(1);
        Assert.Equal(x, balloons.position.x);
        Generator.Resume();
        Play.Run(0.1f);
        Assert.True(balloons.position.x < x);
    }

    [Theory]
    [InlineData(1, "BulletSpawnShotgun", "shotgun")]
    [InlineData(6, "BulletSpawnRocket", "rocket")]
    [InlineData(12, "BulletSpawnLaser", "laser")]
    public void TurtleFiresRoundThePoolFromItsWeaponsSpawnPoint(int level, string spawnTag, string sound)
    {
        Play.Game();
        Play.Level(level);
        Play.Press(true);
        AudioSource audio = AudioManager.Instance.GetComponent<AudioSource>();
        GameObject first = Generator.bullets_obstacles[0];
        // The first shot comes within 3 s and plays the weapon's sound. The bullet leaves from the
        // height of the weapon's spawn point, and only the laser sets the bullet's animator to
        // LaserRay.
        Play.Until(() => audio.oneShots == 1, 3);
        Assert.Equal(sound, audio.lastOneShot.name);
        Assert.Equal(GameObject.FindWithTag(spawnTag).transform.position.y, first.transform.position.y);
        Assert.Equal(level == 12 ? "LaserRay" : null, first.transform.FindChild("Bullet").GetComponent<Animator>().state);
        // The fired bullet goes to the end of the pool list. By the second shot, within 3.1 s
        // more, it has flown further right than the bullet now last in the pool.
        Assert.Same(first, Generator.bullets_obstacles.Last());
        Play.Until(() => audio.oneShots == 2, 3.1f);
        Assert.True(first.transform.position.x > Generator.bullets_obstacles.Last().transform.position.x);
    }

    [Fact]
    public void LanesMoveOneAtATimeBetweenOneAndFour()
    {
        Play.Game();
        Play.Level(1);
        Transform player = Play.Player.transform;
        // Lanes are indexed 0 to 3, and the player starts in lane 1. One up gives lane 2 and two
        // more ups stop at lane 3. One down gives lane 2, and four downs stop at lane 0.
        Play.Press(true);
        Assert.Equal(Scenes.Lanes[2], player.position.y);
        Play.Press(true, true);
        Assert.Equal(Scenes.Lanes[3], player.position.y);
        Play.Press(false);
        Assert.Equal(Scenes.Lanes[2], player.position.y);
        Play.Press(false, false, false, false);
        Assert.Equal(Scenes.Lanes[0], player.position.y);
    }

    [Fact]
    public void LastHitSinksThePlayerAndTheLevelRestarts()
    {
        Play.Game();
        Play.Level(1);
        GameObject player = Play.Player;
        // All lives are gone within 5 s, with the prey hit flagged. The scroll then stops within 3
        // s, with the player sunk below maxDepth.
        Play.Until(() => PlayerManager.Instance.CurrentLives == 0, 5);
        Assert.Equal("0", UI.Instance.LivesText.text);
        Assert.True(PlayerManager.Instance.isPreyCollide);
        Play.Until(() => Generator.scrollSpeed == 0, 3);
        Assert.True(player.transform.position.y < PlayerManager.Instance.maxDepth);
        double stopped = Engine.Seconds;
        // A new player object with one life is expected 1 to 1.1 s after the scroll stops. The
        // first sound comes about 3.1 s after that, with the scroll speed back at 0.2 and the
        // player in lane 1.
        Play.Until(() => Play.Player != player && PlayerManager.Instance.CurrentLives == 1, 2);
        Assert.InRange(Engine.Seconds - stopped, 1, 1.1);
        double restarted = Engine.Seconds;
        AudioSource audio = AudioManager.Instance.GetComponent<AudioSource>();
        int shots = audio.oneShots;
        Play.Until(() => audio.oneShots > shots, 4);
        Assert.InRange(Engine.Seconds - restarted, 3.05, 3.15);
        Assert.Equal(0.2f, Generator.scrollSpeed);
        Assert.False(PlayerManager.Instance.isPreyCollide);
        Play.Run(0.1f);
        Assert.Equal(Scenes.Lanes[1], Play.Player.transform.position.y);
    }

    [Fact]
    public void HunterMovesTheTurtleThroughTheLanesAndSinksOnTheLastHit()
    {
        Play.Game();
        Generator.Character = LevelGenerator.GameCharacter.Hunter;
        Play.Level(3);
        Transform turtle = TurtleAI.Instance.transform, swarm = Generator.level_3[0].transform;
        float lemur = Play.Player.transform.position.y;
        Play.Press(true);
        // Playing as Hunter, a press moves the turtle to lane 2 while the player stays at its
        // height.
        Assert.Equal((Scenes.Lanes[2], lemur), (turtle.position.y, Play.Player.transform.position.y));
        Play.Press(false);
        Play.Until(() => PlayerManager.Instance.CurrentLives == 0, 6);
        // The swarm is between x = -19 and -18 when the last life goes. After the turtle sinks
        // below maxDepth and a life comes back, one frame puts it in lane 1 with the hit flag
        // cleared.
        Assert.InRange(swarm.position.x, -19f, -18f);
        Assert.True(PlayerManager.Instance.isHunterCollide);
        Play.Until(() => turtle.position.y < PlayerManager.Instance.maxDepth, 3);
        Play.Until(() => PlayerManager.Instance.CurrentLives == 1, 3);
        Engine.Frame();
        Assert.Equal(Scenes.Lanes[1], turtle.position.y);
        Assert.False(PlayerManager.Instance.isHunterCollide);
    }

    [Fact]
    public void StalactitesFallWhileVisibleAndComeBack()
    {
        Play.Game();
        Transform rockfall = GameObject.Find("Rockfall").transform;
        Transform coord = rockfall.FindChild("Stalaktit1"), timed = rockfall.FindChild("Stalaktit2");
        coord.GetComponent<StalaktitEvents>().StopAnim();
        timed.GetComponent<StalaktitEvents>().StopAnim();
        // Stopping a stalactite's animation sets its animator state to End.
        Assert.Equal("End", coord.GetComponent<Animator>().state);
        Engine.Frame();
        Assert.Equal(8.6f, coord.position.y, 3);
        // With its renderer disabled, the first stalactite stays at 8.6 for a frame, so it falls
        // only while visible. Once enabled again, it reaches -7.4 to -6 within 1 s, while the
        // second has already dropped below -50.
        coord.GetComponent<Renderer>().enabled = false;
        Engine.Frame();
        Assert.Equal(8.6f, coord.position.y, 3);
        coord.GetComponent<Renderer>().enabled = true;
        Play.Run(1);
        Assert.InRange(coord.position.y, -7.4f, -6f);
        Assert.True(timed.position.y < -50);
        // After 4 s more, the second stalactite is back at 10 with its animator at Start while the
        // first is still down. The first returns to 10 one second later.
        Play.Run(4f);
        Assert.Equal(10f, timed.position.y);
        Assert.Equal("Start", timed.GetComponent<Animator>().state);
        Assert.InRange(coord.position.y, -7.4f, -6f);
        Play.Run(1);
        Assert.Equal(10f, coord.position.y);
    }

    [Fact]
    public void PaidContentTakesAdsAwayGivesLivesAndPremium()
    {
        Play.Fresh();
        Application.LoadLevel("game");
        Engine.Frame();
        PaidContent paid = (PaidContent)Object.FindObjectOfType(typeof(PaidContent));
        // All three purchases are set before the load screen shows. The game is then expected to
        // start with ads off, in premium mode, and with 3 lives at the level start.
        paid.NoAds = paid.LemurzinLifes = paid.Premium = true;
        Play.Until(() => Screen.isShowScreen);
        Assert.False(Screen.AdsOn);
        Assert.Equal(ModesManager.GameMode.MobilePremium, ModesManager.Instance.gameMode);
        Play.Level(1);
        Assert.Equal(3, PlayerManager.Instance.CurrentLives);
        // One of the 3 lives is lost within 5 s, and 2 s later the player is back in lane 1 with
        // no prey hit flagged.
        Play.Until(() => PlayerManager.Instance.CurrentLives == 2, 5);
        Play.Run(2);
        Assert.False(PlayerManager.Instance.isPreyCollide);
        Assert.Equal(Scenes.Lanes[1], Play.Player.transform.position.y);
    }

    [Fact]
    public void StoreCatalogueSellsThreeGoodsInTheGeneralCategory()
    {
        PaidAssets assets = new PaidAssets();
        VirtualGood[] goods = assets.GetGoods();
        // The goods come in the order lifes, no_ads, premium. Each has its item id as product id
        // and a price of 0.99. The General category lists only lifes and no_ads.
        Assert.Equal(new[] { "lifes", "no_ads", "premium" }, goods.Select(g => g.ItemId));
        Assert.All(goods, g => Assert.Equal((g.ItemId, 0.99), (g.PurchaseType.ProductId, g.PurchaseType.Price)));
        Assert.Equal("General", assets.GetCategories().Single().Name);
        Assert.Equal(new[] { "lifes", "no_ads" }, assets.GetCategories().Single().GoodItemIds);
        Assert.Empty(assets.GetCurrencies());
        Assert.Empty(assets.GetCurrencyPacks());
    }

    [Fact]
    public void ExplosionScrollsTwoSecondsAndGenerationRestarts()
    {
        Play.Game();
        Play.Level(1);
        Play.Press(true);
        ParticleSystem particle = Scenes.Obj("Explosion", "Particle", null, 0, 0, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        Generator.StartCoroutine(Generator.ScrollExplosion(particle));
        Play.Run(1);
        // The explosion's particle is at about x = -20 after 1 s of scrolling and stops moving by
        // 2.1 s.
        Assert.Equal(-20f, particle.transform.position.x, 1);
        Play.Run(1.1f);
        float x = particle.transform.position.x;
        Play.Run(1);
        Assert.Equal(x, particle.transform.position.x);
        Generator.Pause();
        Generator.StartCoroutine(Generator.StartToGenerate(1, 0));
        // Starting generation right after a pause must clear the pause at once, before any frame
        // runs. The test then expects a speed multiplier of 0.5 at a scroll speed of 0.1.
        Assert.True(Generator.canGenerate && !Generator.paused);
        Generator.scrollSpeed = 0.1f;
        Assert.Equal(0.5f, Generator.SpeedMultiplier());
    }
}
