/*
 * Drives a forest level through its flow: tutorial or level start, pause menu, coin and enemy
 * counts, clearing with its star and save rules, the win, rate and double-coins panels, revives by
 * video or coins, and game over. Each test sets PlayerPrefs before Playing, Level or Clear, then
 * advances time with Engine.RunFrame or Engine.Wait and checks which named objects are shown.
 * Clear plays a level, collects the given coins and kills, then calls LevelCleared, so several
 * tests reach the win screen with a chosen score.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void FirstStartShowsTheTutorial()
	{
		// Without tutorialCompletePref, the level opens on the tutorial at x -5 instead of on
		// level 0.
		SceneManger scene = Level(0, false);
		Assert.True(Shown("TutorialPanel") && Shown("Tutorial") && Shown("GamePanel"));
		Assert.False(Shown("ForestLevel0") || Shown("LevelShowPanel"));
		Assert.Equal(new Vector3(-5, 1, -1), scene.player.transform.position);
	}

	[Fact]
	public void LevelStartPlacesTheSelectedLevelWithItsTargetsMusicSkinAndAds()
	{
		SceneManger scene = Level(3);
		Assert.True(Shown("ForestLevel3") && Shown("LevelShowPanel"));
		Assert.False(Shown("GamePanel") || Shown("TutorialPanel"));
		Assert.Equal(10, scene.CurrentLevelCoinNumber);
		Assert.Equal(2, scene.CurrentLevelEnemiesNumber);
		Assert.True(Find<LevelSoundController>().GetComponent<AudioSource>().isPlaying);
		// The default skin reaches both the animation and the avatar sprite.
		Assert.Equal("YoungBuck", scene.playerAnimation.skeleton.skinName);
		Assert.Equal("YoungBuck", scene.playerAvatar.sprite.name);
		Assert.True(scene.adsController.isDoubleCoinsLoaded);
		Assert.True(scene.googleAdsController.IsInterstitialLoaded());
		scene.EnableGamePanel();
		Assert.True(Shown("GamePanel"));
		Assert.Equal(SceneManger.GameStates.playing, scene.gameState);
	}

	[Fact]
	public void StartAfterTutorialLoadsTheLevelFacingRightAndFinishesTheTutorial()
	{
		SceneManger scene = Level(0, false);
		// The player is turned away first, to show that starting resets it to face right at the
		// level start, x -8.
		scene.player.transform.eulerAngles = new Vector3(0, 180, 0);
		scene.StartGameAfterTutorial();
		Assert.True(Shown("LoadingPanel") && Shown("ForestLevel0"));
		Assert.Equal(new Vector3(-8, 1, -1), scene.player.transform.position);
		Assert.Equal(0, scene.player.transform.eulerAngles.y);
		// The loading panel is still up at 1.2 seconds and gone by 1.8.
		Engine.Wait(1.2f);
		Assert.True(Shown("LoadingPanel"));
		Engine.Wait(0.6f);
		Assert.False(Shown("LoadingPanel"));
		Assert.True(Shown("LevelShowPanel"));
		Assert.True(Constants.isTutotrialComplete());
	}

	[Fact]
	public void PauseStopsTimeAndThePauseMenuResumesRestartsAndExits()
	{
		SceneManger scene = Playing();
		scene.ClickOnPauseBtn();
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, Time.timeScale);
		// Escape toggles: while paused it resumes, and the next press pauses again.
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("GamePanel"));
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		Assert.Equal(SceneManger.GameStates.pause, scene.gameState);
		PauseMenuController pause = Find<PauseMenuController>();
		pause.ClickOnResumeBtn();
		Assert.Equal(SceneManger.GameStates.playing, scene.gameState);
		Assert.False(Shown("PausePanel"));
		scene.PauseGame();
		pause.ClickOnSettingBtn(scene.pausePanel);
		Assert.True(Shown("SettingsPanel"));
		pause.ClickOnRestartBtn();
		Engine.Wait(0.2f);
		// Restart reloads the scene, so a new SceneManger takes over.
		Assert.NotSame(scene, Find<SceneManger>());
		Find<PauseMenuController>().ClickOnExitBtn();
		Engine.RunFrame();
		// Exit loads scene 0, the scene that Menu starts.
		Assert.Equal(0, Engine.loadedScene);
	}

	[Fact]
	public void CoinsShowAndRowsAndBoxesRaiseTheTarget()
	{
		SceneManger scene = Playing();
		Assert.Equal(15, scene.CurrentLevelCoinNumber);
		// IncreaseLevelCoins raises the target, while IncreaseCoins counts collected coins shown
		// in the Coins text.
		scene.IncreaseLevelCoins(3);
		Assert.Equal(18, scene.CurrentLevelCoinNumber);
		scene.IncreaseCoins();
		scene.IncreaseCoins();
		Assert.Equal("2", TextOf("Coins"));
		scene.IncreaseEnemies();
		Assert.Equal(1, scene.EnemiesKilled);
	}

	static SceneManger Clear(int level, int coins, int enemies)
	{
		SceneManger scene = Playing(level);
		for (int i = 0; i < coins; i++) scene.IncreaseCoins();
		for (int i = 0; i < enemies; i++) scene.IncreaseEnemies();
		scene.LevelCleared();
		return scene;
	}

	[Fact]
	public void LevelClearedSavesStarsLevelAndCoinsAndShowsTheWinPanel()
	{
		// Level 2 with 10 coins and 2 kills saves 3 stars under the key "2", along with the level
		// and the coins.
		Clear(2, 10, 2);
		Assert.Equal("3", Constants.GetSavedLevel("2"));
		Assert.Equal("2", Constants.GetLastSavedLevel());
		Assert.Equal(10, Constants.GetSavedCoins());
		Assert.True(Shown("GameWinPanel"));
		Assert.False(Shown("GamePanel"));
	}

	[Theory]
	[InlineData(3, 0, "1")]
	[InlineData(10, 0, "2")]
	[InlineData(0, 2, "2")]
	public void StarsCountAndAreOnlyRaised(int coins, int enemies, string stars)
	{
		Clear(2, coins, enemies);
		Assert.Equal(stars, Constants.GetSavedLevel("2"));
		Clear(2, 0, 0);
		Assert.Equal(stars, Constants.GetSavedLevel("2"));
	}

	[Fact]
	public void LastSavedLevelOnlyRises()
	{
		// Clearing level 4 below the saved 6 leaves 6.
		PlayerPrefs.SetString("lastLevelSaved", "6");
		Clear(4, 0, 0);
		Assert.Equal("6", Constants.GetLastSavedLevel());
	}

	[Fact]
	public void EverySecondLevelAsksForARatingUntilRated()
	{
		SceneManger scene = Clear(1, 0, 0);
		// Level 1 asks for a rating here, while level 2 goes straight to the win panel, which is
		// why other tests set ratePref before clearing odd levels.
		Assert.True(Shown("RatePanel"));
		Assert.False(Shown("GameWinPanel"));
		scene.ClickOnRateBtn();
		Assert.Equal(1, PlayerPrefs.GetInt("ratePref"));
		// The win panel comes back when the app regains focus after rating.
		Engine.Focus();
		Assert.True(Shown("GameWinPanel"));

		// Once rated, level 3 shows the win panel directly; cleared again with ratePref at 0, it
		// shows the rate prompt, and cancelling leads to the win panel.
		Clear(3, 0, 0);
		Assert.True(Shown("GameWinPanel"));
		PlayerPrefs.SetInt("ratePref", 0);
		Clear(3, 0, 0).ClickOnRateCancelBtn();
		Assert.True(Shown("GameWinPanel"));
		Assert.False(Shown("RatePanel"));
	}

	[Fact]
	public void EverySecondCallShowsALoadedInterstitial()
	{
		SceneManger scene = Playing();
		// The first call only counts; the second shows the ad, resets adsCounter and uses up the
		// interstitial, which is loaded again a frame later.
		scene.ShowInterstitialAd();
		Assert.True(scene.googleAdsController.IsInterstitialLoaded());
		scene.ShowInterstitialAd();
		Assert.Equal(0, Constants.adsCounter);
		Assert.False(scene.googleAdsController.IsInterstitialLoaded());
		Engine.RunFrame();
		Assert.True(scene.googleAdsController.IsInterstitialLoaded());
	}

	[Fact]
	public void WinScreenRevealsItsPartsHalfASecondApart()
	{
		// 12 coins and 1 kill earn 2 stars, so only the third star slot stays grey; WinEnemies
		// reads "2/1" here.
		SceneManger scene = Clear(2, 12, 1);
		Engine.RunFrame();
		Assert.True(Shown("LevelImage"));
		Assert.False(Shown("ClearedImage") || Shown("FirstStar"));
		Assert.True(Shown("ThirdGreyStar"));
		Assert.False(Shown("SecondGreyStar"));
		Assert.Equal("10/10", TextOf("WinCoins"));
		Assert.Equal("2/1", TextOf("WinEnemies"));
		// The first star comes with one star sound by 1.1 seconds; the second star and the buttons
		// show by 3.6.
		Engine.Wait(1.1f);
		Assert.True(Shown("FirstStar"));
		Assert.Equal(1, Count("StarSound(Clone)"));
		Assert.False(Shown("SecondStar"));
		Engine.Wait(2.5f);
		Assert.True(Shown("SecondStar") && Shown("HomeButton") && Shown("RestartButton") && Shown("NextButton"));
		Assert.False(Shown("ThirdStar"));
		Find<GameWinController>().ClickOnHomeBtn();
		Engine.RunFrame();
		// Home goes to scene 1, not the menu's scene 0.
		Assert.Equal(1, Engine.loadedScene);
	}

	[Fact]
	public void WinScreenHomeAfterTheLastLevelGoesToTheMenuAndRestartReloads()
	{
		// Rating is set first so that clearing level 19 shows the win panel and not the rate
		// prompt.
		PlayerPrefs.SetInt("ratePref", 1);
		Clear(19, 0, 0);
		Assert.Equal("HomeButton", Obj("HomeButton").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Find<GameWinController>().ClickOnHomeBtn();
		// After level 19, home leads to the menu, scene 0.
		Engine.RunFrame();
		Assert.Equal(0, Engine.loadedScene);

		SceneManger scene = Clear(4, 0, 0);
		Find<GameWinController>().ClickOnRestartBtn();
		Engine.Wait(0.2f);
		Assert.NotSame(scene, Find<SceneManger>());
		// Restart reloads the same level 4.
		Assert.Equal(4, Find<SceneManger>().level);
	}

	[Fact]
	public void NextLoadsTheNextLevel()
	{
		SceneManger scene = Clear(2, 10, 2);
		Find<GameWinController>().ClickOnNextBtn();
		// Next keeps the same SceneManger and moves it to level 3, resetting the player to x -8
		// and clearing its TimeBody history.
		Assert.Equal(3, scene.level);
		Assert.True(Shown("ForestLevel3") && Shown("LoadingPanel"));
		Assert.False(Shown("ForestLevel2") || Shown("GameWinPanel"));
		Assert.Equal(new Vector3(-8, 1, -1), scene.player.transform.position);
		Assert.Empty(scene.player.GetComponent<TimeBody>().PointsInTime);
		Engine.Wait(2);
		Assert.True(Shown("LevelShowPanel"));
		// Rating is set first because level 3 would otherwise ask for a rating; a clear with no
		// coins or kills saves 1 star.
		PlayerPrefs.SetInt("ratePref", 1);
		scene.LevelCleared();
		Assert.Equal("1", Constants.GetSavedLevel("3"));
	}

	[Fact]
	public void DoubleCoinsVideoDoublesTheCoinsThenGoesOn()
	{
		// With 12 coins and no kills, Next opens the double-coins panel instead of loading the
		// next level.
		SceneManger scene = Clear(2, 12, 0);
		GameWinController win = Find<GameWinController>();
		win.ClickOnNextBtn();
		Assert.True(Shown("DoubleCoinsPanel"));
		Assert.False(Shown("GameWinPanel"));
		LevelWinDoubleCoinsController doubleCoins = Find<LevelWinDoubleCoinsController>();
		doubleCoins.ClickOnDoubleBtn(scene.doubleCoinsPanel);
		Assert.Equal("24", TextOf("DoubleCoins"));
		// 24 is the 12 saved by the clear plus the 12 added by the double.
		Assert.Equal(24, Constants.GetSavedCoins());
		Assert.True(Shown("SunBurst"));
		Assert.Equal(1, Count("StarWinParticles(Clone)"));
		// A second click goes on to level 3 and removes the celebration.
		doubleCoins.ClickOnDoubleBtn(scene.doubleCoinsPanel);
		Engine.RunFrame();
		Assert.Equal(3, scene.level);
		Assert.False(Shown("DoubleCoinsPanel") || Shown("SunBurst"));
		Assert.Equal(0, Count("StarWinParticles(Clone)"));
	}

	[Fact]
	public void DoubleCoinsCancelAsksForANewVideoAndTheLastLevelEndsAtTheMenu()
	{
		SceneManger scene = Clear(2, 12, 0);
		Find<GameWinController>().ClickOnNextBtn();
		// The video is marked as not loaded, to show that Cancel asks for a new one.
		scene.adsController.isDoubleCoinsLoaded = false;
		Find<LevelWinDoubleCoinsController>().ClickOnCancelBtn(scene.doubleCoinsPanel);
		Assert.True(scene.adsController.isDoubleCoinsLoaded);
		Assert.Equal(3, scene.level);

		PlayerPrefs.SetInt("ratePref", 1);
		scene = Clear(19, 12, 0);
		Find<GameWinController>().ClickOnNextBtn();
		// After level 19, Cancel ends at the menu, scene 0.
		Find<LevelWinDoubleCoinsController>().ClickOnCancelBtn(scene.doubleCoinsPanel);
		Engine.RunFrame();
		Assert.Equal(0, Engine.loadedScene);
	}

	[Fact]
	public void DeathOffersAFreeReviveByVideoThatRestoresThePlayer()
	{
		SceneManger scene = Playing();
		var history = scene.player.GetComponent<TimeBody>().PointsInTime;
		// Each Hit takes 0.3: after three, health is 0.1 and the player is still alive; the fourth
		// kills.
		Hit(3);
		Assert.False(Shown("SavingPanel"));
		Hit(1);
		Assert.True(Shown("SavingPanel") && Shown("FreeImage") && Shown("VideoImage"));
		Assert.False(Shown("SaveMeImage"));
		Assert.Equal(Player.PlayerStates.dead, scene.player.GetComponent<Player>().currentState);
		// The player is moved away to show that reviving puts it at the middle of its TimeBody
		// history, which is read before the click.
		scene.player.transform.position = new Vector3(50, 0, 0);
		Vector3 middle = history[history.Count / 2].Position;
		scene.ClickOnSaveMeBtn();
		Assert.Equal(middle, scene.player.transform.position);
		Assert.Equal(1, scene.player.GetComponent<PlayerHealthController>().health);
		Assert.Equal(0, Constants.GetSavedCoins());
		Assert.False(Shown("SavingPanel"));
		Engine.Wait(1);
		Assert.Equal(1, Count("RespawningLight(Clone)"));
	}

	[Fact]
	public void WithoutAVideoRevivesCostFiveHundredTimesTheirNumber()
	{
		PlayerPrefs.SetInt("tutorialCompletePref", 1);
		PlayerPrefs.SetInt("totalSavedCoins", 2200);
		// Started at the level, the menu has not initialised the ads, so no video is ready.
		Start(2);
		SceneManger scene = Find<SceneManger>();
		scene.EnableGamePanel();
		Engine.Wait(0.5f);
		// Saved coins go 2200, 1700, 1200, 200 over the three paid revives.
		foreach (int price in new[] { 500, 500, 1000 })
		{
			int coins = Constants.GetSavedCoins();
			Hit(4);
			Assert.True(Shown("SaveMeImage") && Shown("SavingCoinsPanel"));
			Assert.Equal(price.ToString(), TextOf("SavingCoins"));
			scene.ClickOnSaveMeBtn();
			Assert.Equal(coins - price, Constants.GetSavedCoins());
		}
		// With 200 coins left, the fourth death skips the saving panel and goes straight to game
		// over.
		Hit(4);
		Assert.False(Shown("SavingPanel"));
		Engine.Wait(0.6f);
		Assert.True(Shown("GameOverPanel"));
	}

	[Fact]
	public void TheCountdownRunningOutCancelOrAReviveThatCannotBePaidIsGameOver()
	{
		SceneManger scene = Playing();
		Hit(4);
		// The revive countdown still shows at 12 seconds and is gone by 14.5, which leads to game
		// over.
		Engine.Wait(12);
		Assert.True(Shown("SavingPanel"));
		Engine.Wait(2.5f);
		Assert.False(Shown("SavingPanel"));
		Assert.True(Shown("GameOverPanel"));

		scene = Playing();
		Hit(4);
		scene.ClickOnCancelBtn(scene.savingPanel);
		Assert.False(Shown("SavingPanel"));
		Engine.Wait(0.6f);
		Assert.True(Shown("GameOverPanel"));

		// The free video was ready for the prompt but is gone at the click, and 500 coins are not there.
		scene = Playing();
		Hit(4);
		UnityEngine.Advertisements.Advertisement.initialized = false;
		scene.ClickOnSaveMeBtn();
		Engine.Wait(0.6f);
		Assert.True(Shown("GameOverPanel"));
	}

	[Fact]
	public void GameOverHidesTheLevelAndPlayerHalfASecondLater()
	{
		// The game over panel appears between 0.4 and 0.6 seconds after the call.
		SceneManger scene = Playing();
		scene.GameOver();
		Engine.Wait(0.4f);
		Assert.False(Shown("GameOverPanel"));
		Engine.Wait(0.2f);
		Assert.True(Shown("GameOverPanel"));
		Assert.False(Shown("Player") || Shown("ForestLevel0") || Shown("GamePanel"));
		Assert.False(Find<LevelSoundController>().GetComponent<AudioSource>().isPlaying);
		Assert.Equal(SceneManger.GameStates.gameOver, scene.gameState);
	}

	[Theory]
	[InlineData("1", "PistolIcon")]
	[InlineData("2", "MachineGunIcon")]
	[InlineData("3", "ShotGunIcon")]
	public void GamePanelShowsTheWeaponButtonWithTheSelectedIcon(string weapon, string icon)
	{
		// weaponNumber 1 shows the weapon button; only the selected weapon's icon Image is
		// enabled.
		PlayerPrefs.SetInt("weaponNumber", 1);
		PlayerPrefs.SetString("weapenSelected", weapon);
		Playing();
		Assert.True(Shown("WeaponChangeButton"));
		foreach (string name in new[] { "PistolIcon", "MachineGunIcon", "ShotGunIcon" })
		{
			Assert.Equal(name == icon, Obj(name).GetComponent<UnityEngine.UI.Image>().enabled);
		}
	}

	[Fact]
	public void GamePanelHidesTheWeaponButtonWithoutExtraWeaponsAndEasesTheJoystickBack()
	{
		SceneManger scene = Playing();
		Assert.False(Shown("WeaponChangeButton"));
		TouchControlsKit.TCKJoystick joystick = Find<TouchControlsKit.TCKJoystick>();
		joystick.axisX = 1;
		scene.ClickOnPauseBtn();
		Find<PauseMenuController>().ClickOnResumeBtn();
		// After resume, the joystick eases back to zero within 0.1 seconds rather than at once.
		Assert.NotEqual(0, joystick.axisX);
		Engine.Wait(0.1f);
		Assert.Equal(0, joystick.axisX);
	}

	[Fact]
	public void GoogleRewardedVideosReachTheCelebrationAndTheRevive()
	{
		SceneManger scene = Playing();
		scene.ShowDoubleCoinsPanel();
		GoogleAdsController google = scene.googleAdsController;
		google.RequestDoubleCoinsVideoAd();
		// A repeated request does no harm; both ads are ready a frame later.
		google.RequestDoubleCoinsVideoAd();
		google.RequestSaveMeVideoAd();
		Engine.RunFrame();
		Assert.True(google.IsDoubleCoinsLoaded() && google.IsSaveMeAdLoaded());
		// Health is lowered so that the revive's return to 1 can be seen.
		scene.player.GetComponent<PlayerHealthController>().health = 0.1f;
		google.ShowDoubleCoinsVideoAd();
		Assert.True(Shown("SunBurst"));
		Assert.Equal(1, Count("StarWinParticles(Clone)"));
		Assert.Equal(0, Count("RespawningParticles(Clone)"));
		// Showing the double-coins video also leaves the save-me ad unloaded, so it is requested
		// again.
		Assert.False(google.IsSaveMeAdLoaded());
		google.RequestSaveMeVideoAd();
		Engine.RunFrame();
		google.ShowSaveMeVideo();
		Assert.Equal(1, Count("RespawningParticles(Clone)"));
		Assert.Equal(1, scene.player.GetComponent<PlayerHealthController>().health);
		// The revive adds respawn particles and leaves the double-coins celebration as it was.
		Assert.Equal(1, Count("StarWinParticles(Clone)"));
	}
}
