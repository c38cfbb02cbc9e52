/*
 * Tests for the menu scene, built on the GameTest base: Menu() opens a menu, Shown, TextOf and
 * Find read the scene, and Engine moves frames, time and keys and records loadedScene. Most tests
 * write PlayerPrefs before calling Menu(), because the menu reads them at start. The defaults
 * asserted in the first test, such as 1000 coins and the YoungBuck skin, assume that no
 * preferences were saved before it.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuStartGivesCoinsPlaysMusicShowsTitleAndStoresSkin()
	{
		MenuSceneManager menu = Menu();
		Assert.True(Constants.isSessonStart);
		// With no saved coins, starting the menu grants 1000.
		Assert.Equal(1000, Constants.GetSavedCoins());
		AudioSource music = menu.GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		Assert.Contains(music.clip, menu.audioClipList);
		// The title is hidden at first and appears only after half a second of engine time.
		Assert.False(Shown("Title"));
		Engine.Wait(0.5f);
		Assert.True(Shown("Title"));
		Assert.Equal("YoungBuck", PlayerPrefs.GetString("selectedSkin"));
		// The castle lock panel stays up while the "Castle" pref is not "unlocked".
		Assert.True(menu.castleWorldLockPanel.activeSelf);
	}

	[Fact]
	public void MenuStartRules()
	{
		PlayerPrefs.SetString("selectedSkin", "YoungBuck");
		PlayerPrefs.SetString("Castle", "unlocked");
		// A musicPref of 0 keeps the menu music from playing, as checked below.
		PlayerPrefs.SetInt("musicPref", 0);
		PlayerPrefs.SetInt("totalSavedCoins", 7);
		MenuSceneManager menu = Menu();
		Assert.Equal("YoungBuck", menu.menuPlayerAnimation.skeleton.skinName);
		Assert.False(menu.castleWorldLockPanel.activeSelf);
		Assert.False(menu.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(7, Constants.GetSavedCoins());

		// A second start in the same test, with 0 coins and the tutorial marked complete, must
		// leave the balance at 0 and grant no 1000.
		PlayerPrefs.SetInt("totalSavedCoins", 0);
		PlayerPrefs.SetInt("tutorialCompletePref", 1);
		Menu();
		Assert.Equal(0, Constants.GetSavedCoins());
	}

	[Fact]
	public void GiftAfterTwelveHoursCanBeDoubledByVideo()
	{
		// lastSeenPref holds DateTime.ToBinary() as a string; 13 hours ago is past the twelve-hour
		// gift threshold.
		PlayerPrefs.SetString("lastSeenPref", DateTime.Now.AddHours(-13).ToBinary().ToString());
		Menu();
		Assert.True(Shown("DailyGiftPanel"));
		Assert.False(Shown("MenuPanel"));
		// Opening the gift rewrites lastSeenPref to the current time; one minute allows for test
		// run time.
		Assert.True(DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("lastSeenPref"))) < TimeSpan.FromMinutes(1));
		// 1000 starting coins plus a 100-coin gift gives 1100; doubling adds 100 more, so 1200,
		// and the gift text shows "200".
		Assert.Equal(1100, Constants.GetSavedCoins());
		// The double button appears only after one frame has run.
		Engine.RunFrame();
		Assert.True(Shown("GiftDoubleButton"));
		Find<DailyGiftController>().ClickOnDoubleBtn();
		Assert.Equal(1200, Constants.GetSavedCoins());
		Assert.Equal("200", TextOf("GiftCoins"));
		Assert.False(Shown("GiftDoubleButton"));
	}

	[Fact]
	public void NoGiftWithinTwelveHours()
	{
		// 11 hours is under the threshold, so the plain menu shows.
		PlayerPrefs.SetString("lastSeenPref", DateTime.Now.AddHours(-11).ToBinary().ToString());
		Menu();
		Assert.False(Shown("DailyGiftPanel"));
		Assert.True(Shown("MenuPanel"));
	}

	[Fact]
	public void StartButtonLoadsTheLevelAfterTheLastSavedOne()
	{
		// A saved "4" selects level 5, shows the loading panel for the second forest world, and
		// loads scene 2 after one second.
		PlayerPrefs.SetString("lastLevelSaved", "4");
		PlayerPrefs.SetString("selectedSkin", "YoungBuck");
		PlayerPrefs.SetInt("tutorialCompletePref", 1);
		MenuSceneManager menu = Menu();
		menu.ClickOnStartBtn();
		Assert.Equal(5, Constants.SELECTED_LEVEL);
		Assert.True(Shown("LoadingPanel") && Shown("SecondForestWorld"));
		Assert.Equal("YoungBuck", menu.levelPlayerAnimation.skeleton.skinName);
		Engine.Wait(1);
		Assert.Equal(2, Engine.loadedScene);
		Assert.True(Shown("ForestLevel5"));
	}

	[Theory]
	[InlineData(null, 0, 0, "FirstForestWorld")]
	[InlineData("0", 1, 0, "FirstForestWorld")]
	[InlineData("13", 14, 0, "ThirdForestWorld")]
	[InlineData("19", 0, 1, null)]
	public void StartButtonLevelChoice(string saved, int level, int scene, string world)
	{
		if (saved != null) PlayerPrefs.SetString("lastLevelSaved", saved);
		Menu().ClickOnStartBtn();
		Engine.RunFrame();
		Assert.Equal(level, Constants.SELECTED_LEVEL);
		Assert.Equal(scene, Engine.loadedScene);
		if (world != null) Assert.True(Shown(world));
	}

	[Fact]
	public void WorldSelectLoadsForestAndCastleOnlyWhenUnlocked()
	{
		MenuSceneManager menu = Menu();
		// Index 1 is the castle, which is still locked, so no scene loads; index 0 loads scene 1.
		menu.ClickOnWorldSelectBtn(1);
		Engine.RunFrame();
		Assert.Equal(0, Engine.loadedScene);
		menu.ClickOnWorldHomeBtn();
		Assert.True(Shown("MenuPanel") && Shown("MenuPlayer"));
		Assert.False(Shown("WorldSelectPanel"));
		menu.ClickOnWorldSelectBtn(0);
		Engine.RunFrame();
		Assert.Equal(1, Engine.loadedScene);

		PlayerPrefs.SetString("Castle", "unlocked");
		Menu().ClickOnWorldSelectBtn(1);
		Engine.RunFrame();
		Assert.Equal(Constants.WORLDS.Castle, Constants.selectedWorld);
		Assert.Equal(1, Engine.loadedScene);
	}

	[Fact]
	public void CharacterPanelOpensAndReturns()
	{
		MenuSceneManager menu = Menu();
		menu.ClickOnMeBtn();
		Assert.True(Shown("CharacterSelectPanel") && Shown("CharacterSelectPlayer"));
		Assert.False(Shown("MenuPlayer"));
		menu.ClickOnCharacterHomeBtn();
		Assert.False(Shown("CharacterSelectPanel"));
		Assert.True(Shown("MenuPlayer"));
		menu.ClickOnMeBtn();
		menu.ClickOnBuyHomeBtn();
		Assert.False(Shown("CharacterSelectPanel"));
		Assert.True(Shown("MenuPlayer"));
	}

	[Fact]
	public void BuyCoinsAddsFifteenHundredAndCancelOnlyCloses()
	{
		MenuSceneManager menu = Menu();
		menu.ClickOnMeBtn();
		// The dialog is opened directly rather than through a button.
		menu.coinsDialog.SetActive(true);
		menu.ClickOnCancelBtn(menu.coinsDialog);
		Assert.False(Shown("CoinsDialog"));
		Assert.Equal(1000, Constants.GetSavedCoins());
		menu.coinsDialog.SetActive(true);
		menu.ClickOnBuyCoinsBtn(menu.coinsDialog);
		// 1000 plus 1500 bought gives 2500, and the character panel's coin text follows.
		Assert.Equal(2500, Constants.GetSavedCoins());
		Assert.Equal("2500", TextOf("CharacterPanelCoins"));
		Assert.False(Shown("CoinsDialog"));
	}

	[Fact]
	public void ShopAndSettingsOpen()
	{
		MenuSceneManager menu = Menu();
		menu.ClickOnShopBtn();
		Assert.True(Shown("ShopPanel"));
		menu.ClickOnShopHomeBtn(menu.shopPanel);
		Assert.False(Shown("ShopPanel"));
		Assert.True(Shown("MenuPlayer"));
		menu.ClickOnSettingsBtn();
		Assert.True(Shown("SettingsPanel"));
	}

	[Fact]
	public void BackKeyTogglesRatePromptUntilRated()
	{
		MenuSceneManager menu = Menu();
		// Escape opens the rate panel, a second press closes it, and a third reopens it so that
		// Cancel can close it.
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		Assert.True(Shown("RatePanel"));
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		Assert.False(Shown("RatePanel"));
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		menu.ClickOnRateCancelBtn();
		Assert.False(Shown("RatePanel"));
		menu.ratePanel.SetActive(true);
		// After OK sets ratePref to 1, Escape no longer opens the panel.
		menu.ClickOnRateOkBtn();
		Assert.Equal(1, PlayerPrefs.GetInt("ratePref"));
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		Assert.False(Shown("RatePanel"));
	}

	[Fact]
	public void BackKeyInAnotherMenuReturnsToMainMenu()
	{
		Menu().ClickOnShopBtn();
		// Escape from the shop goes back to the main menu and does not show the rate prompt.
		Engine.PressKey(KeyCode.Escape);
		Engine.RunFrame();
		Assert.False(Shown("ShopPanel") || Shown("RatePanel"));
		Assert.True(Shown("MenuPanel") && Shown("MenuPlayer"));
	}
}

public class MenuAdsTests : GameTest
{
	[Fact]
	public void GoogleDailyVideoReachesTheGiftPanel()
	{
		// This uses the same 13-hour setup so the gift panel is open; showing the loaded daily
		// video gives the same doubled result as the button.
		PlayerPrefs.SetString("lastSeenPref", System.DateTime.Now.AddHours(-13).ToBinary().ToString());
		Menu();
		GoogleAdsController google = Find<GoogleAdsController>();
		google.RequestDailyVideoAd();
		Engine.RunFrame();
		Assert.True(google.IsDailyVideoAdLoaded());
		google.ShowDailyVideoAd();
		Assert.Equal("200", TextOf("GiftCoins"));
		Assert.Equal(1200, Constants.GetSavedCoins());
	}
}
