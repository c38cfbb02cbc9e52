using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew: cleared PlayerPrefs and static state, the example's scenes.
/// </summary>
public abstract class GameTest
{
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "platformer-test-prefs.txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		File.Delete(prefsFile);
		Scenes.Register();
		Start(-1);
	}

	// A new run of the app at a scene: its static state is new too.
	protected static void Start(int scene)
	{
		Constants.selectedWorld = Constants.WORLDS.Forest;
		Constants.SELECTED_LEVEL = 0;
		Constants.isGameOver = false;
		Constants.savingNumber = 0;
		Constants.adsCounter = 0;
		Constants.isSessonStart = false;
		Engine.Boot(scene);
	}

	protected static GameObject Obj(string name) { return Engine.FindObject(name); }
	protected static bool Shown(string name) { return Obj(name) != null && Obj(name).activeInHierarchy; }
	protected static string TextOf(string name) { return Obj(name).GetComponent<Text>().text; }
	protected static T Find<T>() where T : Component { return Engine.Find<T>(); }
	protected static int Count(string name) { return Engine.objects.FindAll(o => o.name == name && o.activeInHierarchy).Count; }

	protected static MenuSceneManager Menu()
	{
		Start(0);
		Engine.RunFrame();
		return Find<MenuSceneManager>();
	}

	// A forest level as the level map opens it, after the menu has initialised the ads.
	protected static SceneManger Level(int level = 0, bool tutorialDone = true)
	{
		if (tutorialDone) PlayerPrefs.SetInt("tutorialCompletePref", 1);
		Menu();
		Constants.SELECTED_LEVEL = level;
		SceneManager.LoadScene(2);
		Engine.Wait(0.1f);
		return Find<SceneManger>();
	}

	protected static SceneManger Playing(int level = 0)
	{
		SceneManger scene = Level(level);
		scene.EnableGamePanel();
		Engine.Wait(0.5f);
		return scene;
	}

	protected static void Hit(int times)
	{
		for (int i = 0; i < times; i++) Find<PlayerHealthController>().DecreaseHealthOnChainAndSawHit(true, 0.3f);
	}
}
