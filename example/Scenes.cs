/*
 * Builds the menu scene (index 0) and the level scene (index 2) in code and registers both
 * builders with Engine. Obj creates, places, parents and activates each GameObject. Each builder
 * then fills the game components' public fields with those objects, placeholder clips and sprites,
 * and links components to each other where game code calls across. Objects that level code spawns
 * are built and configured first, then handed to Engine.Prefab, which takes them out of the scene
 * so they serve only as templates. Engine.Switch runs a builder while its loading flag is set, so
 * Refresh wakes nothing until the whole scene exists.
 */
using System.Collections.Generic;
using Spine.Unity;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: the menu scene (build index 0) and the level scene (build index 2)
/// built in code, as their scene files would hold them. Art and sound are blank placeholders with names.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// BuildLevel makes this many ForestLevel objects, numbered from 0.
	/// </summary>
	public const int ForestLevelCount = 20;

	public static void Register()
	{
		// Index 1 has no builder, so loading it gives an empty scene.
		Engine.sceneBuilders[0] = BuildMenu;
		Engine.sceneBuilders[2] = BuildLevel;
	}

	/// <summary>
	/// The position is set before the parent, and the active flag last. An object made with active
	/// false stays off together with everything parented under it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The clip is a blank AudioClip carrying only a name and a length in seconds.
	/// </summary>
	static AudioSource Sound(GameObject go, string clipName, float length)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip(clipName, length);
		return source;
	}

	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	static Sprite Art(string name) { return new Sprite { name = name }; }

	static Camera MainCamera()
	{
		// The MainCamera tag is what Camera.main looks up through FindWithTag.
		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		return camera.AddComponent<Camera>();
	}

	static void BuildMenu()
	{
		MainCamera();
		GameObject canvas = Obj("Canvas");
		MenuSceneManager menu = Add<MenuSceneManager>("MenuSceneManager");
		menu.gameObject.AddComponent<AudioSource>();
		menu.audioClipList = new List<AudioClip> { Clip("MenuMusic1", 90), Clip("MenuMusic2", 90) };
		menu.menuPanel = Obj("MenuPanel", canvas);
		// Title starts off under the visible MenuPanel. CastleWorldLock is active itself but sits
		// inside the hidden WorldSelectPanel, so it shows only once that panel is turned on.
		menu.titleObject = Obj("Title", menu.menuPanel, false);
		menu.worldSelectPanel = Obj("WorldSelectPanel", canvas, false);
		menu.castleWorldLockPanel = Obj("CastleWorldLock", menu.worldSelectPanel);
		menu.shopPanel = Obj("ShopPanel", canvas, false);
		menu.settingsPanel = Obj("SettingsPanel", canvas, false);
		menu.characterSelectPanel = Obj("CharacterSelectPanel", canvas, false);
		menu.characterPanelCoinText = Add<Text>("CharacterPanelCoins", menu.characterSelectPanel);
		menu.coinsDialog = Obj("CoinsDialog", menu.characterSelectPanel, false);
		menu.ratePanel = Obj("RatePanel", canvas, false);
		menu.menuPlayer = Obj("MenuPlayer");
		menu.menuPlayerAnimation = menu.menuPlayer.AddComponent<SkeletonAnimation>();
		menu.characterSelectPlayer = Obj("CharacterSelectPlayer", null, false);
		menu.loadingPanel = Obj("LoadingPanel", canvas, false);
		menu.loadingSlider = Add<Slider>("LoadingSlider", menu.loadingPanel);
		menu.loadingPlayerPosition = Obj("LoadingPlayerPosition", menu.loadingPanel).transform;
		menu.levelPlayerAnimation = Add<SkeletonAnimation>("LoadingPlayer", menu.loadingPanel);
		// The world pictures are children of the loading panel, and each starts inactive.
		menu.firstForestWorld = Obj("FirstForestWorld", menu.loadingPanel, false);
		menu.secondForestWorld = Obj("SecondForestWorld", menu.loadingPanel, false);
		menu.thirdForestWorld = Obj("ThirdForestWorld", menu.loadingPanel, false);
		menu.castleWorld = Obj("CastleWorld", menu.loadingPanel, false);

		menu.dailyGiftPanel = Obj("DailyGiftPanel", canvas, false);
		// The panel is inactive, so this controller's OnEnable does not run now. Each later
		// activation of the panel adds giftCoins to the saved coins.
		DailyGiftController gift = menu.dailyGiftPanel.AddComponent<DailyGiftController>();
		gift.giftCoinsText = Add<Text>("GiftCoins", menu.dailyGiftPanel);
		// The double button starts hidden. EnableDoubleBtn turns it on once AdsController finds
		// the rewarded video ready.
		gift.doubleBtn = Obj("GiftDoubleButton", menu.dailyGiftPanel, false);
		menu.adsController = Add<AdsController>("AdsController");
		// AdsController and DailyGiftController point at each other. The ad pays the doubled coins
		// through the gift, and the gift shows the video through the ad.
		menu.adsController.dailyGiftController = gift;
		gift.adsController = menu.adsController;
		Add<GoogleAdsController>("GoogleAdsController").dailyGiftController = gift;
	}

	static void BuildLevel()
	{
		Camera camera = MainCamera();
		Obj("RightCollider", camera.gameObject, true, 10).tag = "RightCollider";
		Obj("LeftCollider", camera.gameObject, true, -10).tag = "LeftCollider";
		GameObject canvas = Obj("Canvas");
		GameObject managerObject = Obj("SceneManager");
		managerObject.tag = "SceneManager";
		SceneManger scene = managerObject.AddComponent<SceneManger>();
		scene.mainCamera = camera;

		scene.gamePanel = Obj("GamePanel", canvas, false);
		scene.coinsText = Add<Text>("Coins", scene.gamePanel);
		scene.playerHealthSlider = Add<Slider>("HealthSlider", scene.gamePanel);
		// The slider starts full, matching PlayerHealthController's starting health of 1.
		scene.playerHealthSlider.value = 1;
		scene.touchZone = Add<Image>("TouchZone", scene.gamePanel);
		GamePanelController gamePanel = scene.gamePanel.AddComponent<GamePanelController>();
		gamePanel.tCKJoystick = Add<TCKJoystick>("Joystick", scene.gamePanel);
		gamePanel.weaponChangeBtn = Obj("WeaponChangeButton", scene.gamePanel, false);
		gamePanel.pistolImage = Add<Image>("PistolIcon", gamePanel.weaponChangeBtn);
		gamePanel.machineGunImage = Add<Image>("MachineGunIcon", gamePanel.weaponChangeBtn);
		gamePanel.shotGunImage = Add<Image>("ShotGunIcon", gamePanel.weaponChangeBtn);

		scene.pausePanel = Obj("PausePanel", canvas, false);
		// PauseMenuController sits on the canvas, which stays active. It therefore stays enabled
		// while the panels it holds are hidden.
		PauseMenuController pause = canvas.AddComponent<PauseMenuController>();
		pause.gamePanel = scene.gamePanel;
		pause.pausePanel = scene.pausePanel;
		pause.settingPanel = Obj("SettingsPanel", canvas, false);
		scene.gameOverPanel = Obj("GameOverPanel", canvas, false);
		scene.loadingPanel = Obj("LoadingPanel", canvas, false);
		scene.loadingSlider = Add<Slider>("LoadingSlider", scene.loadingPanel);
		scene.levelShowPanel = Obj("LevelShowPanel", canvas, false);
		scene.tutorialPanel = Obj("TutorialPanel", canvas, false);
		scene.tutorialAnimationObject = Obj("TutorialAnimation", scene.tutorialPanel, false);
		scene.ratePanel = Obj("RatePanel", canvas, false);
		scene.playerAvatar = Add<Image>("PlayerAvatar", canvas);
		// The only avatar is YoungBuck. That is the skin GetSelectedSkin falls back to and the
		// only one PlayerSelectModel lists.
		scene.playerAvatarList = new List<Sprite> { Art("YoungBuck") };
		scene.transParentColor = new Color(1, 1, 1, 0.5f);

		scene.savingPanel = Obj("SavingPanel", canvas, false);
		scene.watchIcon = Add<Image>("WatchIcon", scene.savingPanel);
		// SaveMeController and SceneManger share this one watch icon.
		scene.savingPanel.AddComponent<SaveMeController>().watchImage = scene.watchIcon;
		scene.savingCoinsPanel = Obj("SavingCoinsPanel", scene.savingPanel, false);
		scene.savingCoinsText = Add<Text>("SavingCoins", scene.savingCoinsPanel);
		scene.savingDescPanel = Obj("SavingDescPanel", scene.savingPanel, false);
		scene.saveMeImage = Obj("SaveMeImage", scene.savingPanel, false);
		scene.freeImage = Obj("FreeImage", scene.savingPanel, false);
		scene.videoImage = Obj("VideoImage", scene.savingPanel, false);

		scene.doubleCoinsPanel = Obj("DoubleCoinsPanel", canvas, false);
		Sound(scene.doubleCoinsPanel, "Celebration", 2);
		LevelWinDoubleCoinsController doubleCoins = scene.doubleCoinsPanel.AddComponent<LevelWinDoubleCoinsController>();
		doubleCoins.sceneManger = scene;
		doubleCoins.doubleCoinI = Add<Image>("DoubleCoinsButton", scene.doubleCoinsPanel);
		doubleCoins.continueI = Add<Image>("ContinueButton", scene.doubleCoinsPanel);
		doubleCoins.continueI.enabled = false;
		doubleCoins.coinsText = Add<Text>("DoubleCoins", scene.doubleCoinsPanel);
		doubleCoins.savedCoinsText = Add<Text>("DoubleCoinsSaved", scene.doubleCoinsPanel);
		doubleCoins.sunBrust = Obj("SunBurst", scene.doubleCoinsPanel, false);
		// Prefab removes StarWinParticles from the scene's objects, so its scripts never run. It
		// appears only through copies made by Instantiate.
		doubleCoins.starWinParticles = Engine.Prefab(Obj("StarWinParticles"));

		scene.gameWinPanel = Obj("GameWinPanel", canvas, false);
		GameWinController win = scene.gameWinPanel.AddComponent<GameWinController>();
		win.sceneManager = scene;
		win.doubleCoinsController = doubleCoins;
		win.levelImage = Obj("LevelImage", scene.gameWinPanel);
		win.clearedImage = Obj("ClearedImage", scene.gameWinPanel);
		win.firstStar = Obj("FirstStar", scene.gameWinPanel);
		win.secondStar = Obj("SecondStar", scene.gameWinPanel);
		win.thirdStar = Obj("ThirdStar", scene.gameWinPanel);
		win.rGreyStar = Obj("SecondGreyStar", scene.gameWinPanel);
		win.cGreyStar = Obj("ThirdGreyStar", scene.gameWinPanel);
		win.homeButton = Obj("HomeButton", scene.gameWinPanel);
		win.homeButton.AddComponent<Image>();
		win.restartButton = Obj("RestartButton", scene.gameWinPanel);
		win.nextButton = Obj("NextButton", scene.gameWinPanel);
		win.nextButton.AddComponent<Image>().sprite = Art("NextButton");
		win.levelSprtie = Art("LevelsButton");
		win.homeSprite = Art("HomeButton");
		win.coinText = Add<Text>("WinCoins", scene.gameWinPanel);
		win.savedCoinsText = Add<Text>("WinSavedCoins", scene.gameWinPanel);
		win.enemiesText = Add<Text>("WinEnemies", scene.gameWinPanel);
		// The sound object gets its AudioSource and GeneralSoundController before Prefab, so every
		// spawned copy carries both.
		GameObject starSound = Obj("StarSound");
		Sound(starSound, "Star", 0.5f);
		starSound.AddComponent<GeneralSoundController>();
		win.starSoundObject = Engine.Prefab(starSound);

		AdsController ads = Add<AdsController>("AdsController");
		ads.levelWinDoubleCoinsController = doubleCoins;
		GoogleAdsController googleAds = Add<GoogleAdsController>("GoogleAdsController");
		googleAds.levelWinDoubleCoinsController = doubleCoins;
		// A single AdsController serves the scene manager, the win screen and the double-coins
		// panel. Its levelWinDoubleCoinsController link lets a finished video call back into that
		// panel.
		scene.adsController = win.adsController = doubleCoins.adsController = ads;
		scene.googleAdsController = googleAds;

		scene.levelSoundController = Add<LevelSoundController>("LevelSound");
		// PlayForestLevelMusic, StopMusic and PauseMusic fetch the AudioSource with GetComponent
		// on this same object, so the source has to be added here.
		scene.levelSoundController.gameObject.AddComponent<AudioSource>();
		scene.levelSoundController.forestLevelMusic = Clip("ForestMusic", 120);
		scene.starParticles = Engine.Prefab(Obj("StarParticles"));
		scene.starParticlesPosition = Obj("StarParticlesPosition", camera.gameObject).transform;
		scene.respawningLight = Engine.Prefab(Obj("RespawningLight"));
		scene.respawningParticles = Engine.Prefab(Obj("RespawningParticles"));

		// The player starts inactive, so none of its scripts wake until something activates it.
		scene.player = Obj("Player", null, false);
		scene.player.tag = "Player";
		Player player = scene.player.AddComponent<Player>();
		// PlayerHealthController fetches Player, TimeBody and Rigidbody2D with GetComponent, so
		// all of them must sit on this same object.
		scene.player.AddComponent<TimeBody>();
		scene.player.AddComponent<PlayerHealthController>();
		scene.player.AddComponent<Rigidbody2D>();
		scene.playerColliders = new List<Collider2D> { scene.player.AddComponent<Collider2D>() };
		// Player and SceneManger share this one SkeletonAnimation.
		scene.playerAnimation = player.playerAnimation = scene.player.AddComponent<SkeletonAnimation>();
		// Order matters here. SetSelectedWeapon activates entry int(weapenSelected) - 1, so "1" is
		// Pistol, "2" MachineGun and "3" BigGun. Only Pistol starts active, matching the default
		// "1".
		player.weapons = new List<GameObject> { Obj("Pistol", scene.player), Obj("MachineGun", scene.player, false), Obj("BigGun", scene.player, false) };
		scene.playerInstantiatePositions = new List<Transform>();

		scene.tutorialObject = Obj("Tutorial", null, false);
		Obj("TutorialStart", scene.tutorialObject, true, -5, 1);
		scene.forestGameObject = Obj("Forest", null, false);
		scene.castleGameObject = Obj("Castle", null, false);
		scene.castleLevels = new List<GameObject>();
		scene.forestLevels = new List<GameObject>();
		// Each level is an inactive child of the inactive Forest object. It holds a start point at
		// (-8, 1) named after its index, so ForestLevel3 holds Start3. Every level gets the same
		// targets of 10 coins and 2 enemies.
		for (int i = 0; i < ForestLevelCount; i++)
		{
			GameObject level = Obj("ForestLevel" + i, scene.forestGameObject, false);
			Obj("Start" + i, level, true, -8, 1);
			EnvoirentmentController environment = level.AddComponent<EnvoirentmentController>();
			environment.coinsNumber = 10;
			environment.enemiesNumber = 2;
			scene.forestLevels.Add(level);
		}
		// Only ForestLevel0 gets content. The other levels hold just their start point and their
		// targets.
		BuildLevelObjects(scene.forestLevels[0]);

		GameObject gunSound = Obj("GunSound");
		Sound(gunSound, "PistolFire", 0.3f);
		GunSoundController gun = gunSound.AddComponent<GunSoundController>();
		gun.pistolFireS = Clip("PistolFire", 0.3f);
		gun.machineGunS = Clip("MachineGunFire", 0.2f);
		gun.bigGunS = Clip("BigGunFire", 0.6f);
		ObjectPooler pooler = Add<ObjectPooler>("ObjectPooler");
		// Prefab is applied after the sound object's components are set, so the pool's template
		// carries the AudioSource and GunSoundController. The pool's tag is GunSound and its size
		// is 3.
		pooler.pools = new List<ObjectPooler.Pool> { new ObjectPooler.Pool { tag = "GunSound", prefab = Engine.Prefab(gunSound), size = 3 } };
	}

	// One of each object that the level scripts make, in the first forest level.
	static void BuildLevelObjects(GameObject level)
	{
		Obj("Ground", level, true, 0, -1).tag = "Ground_tag";

		HorizontalCoinGenerator coins = Add<HorizontalCoinGenerator>("CoinRow", level);
		coins.transform.position = new Vector3(2, 1, 0);
		coins.coinNumber = 5;
		coins.distance = 1.5f;
		coins.coinObject = Engine.Prefab(Obj("Coin"));

		// The blood templates nest. GroundBlood becomes a prefab inside HurtBlood, and HurtBlood
		// becomes one inside the mace, each made a prefab before it is assigned. The four fade
		// colours are the same red at alpha 0.75, 0.5, 0.25 and 0.
		GameObject groundBlood = Obj("GroundBlood");
		groundBlood.AddComponent<SpriteRenderer>();
		GroundBloodController fade = groundBlood.AddComponent<GroundBloodController>();
		fade.color75 = new Color(1, 0, 0, 0.75f);
		fade.color50 = new Color(1, 0, 0, 0.5f);
		fade.color25 = new Color(1, 0, 0, 0.25f);
		fade.color00 = new Color(1, 0, 0, 0);
		GameObject blood = Obj("HurtBlood");
		blood.AddComponent<Rigidbody2D>();
		blood.AddComponent<HurtBloodEffectController>().groundBlood = Engine.Prefab(groundBlood);
		MaceOnChainController mace = Add<MaceOnChainController>("MaceOnChain", level);
		mace.transform.position = new Vector3(12, 2, 0);
		mace.hurtBlood = Engine.Prefab(blood);

		RightAndLeftMovementController platform = Add<RightAndLeftMovementController>("MovingPlatform", level);
		platform.transform.position = new Vector3(20, 0, 0);
		// The platform starts at x = 20, at point A, and point B lies 3 units to its right.
		platform.pointA = Obj("PlatformPointA", level, true, 20).transform;
		platform.pointB = Obj("PlatformPointB", level, true, 23).transform;

		MultiItemController multiItem = Add<MultiItemController>("MultiItem", level);
		multiItem.child = Obj("MultiItemChild", multiItem.gameObject);
	}
}
