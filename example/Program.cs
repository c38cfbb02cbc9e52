/*
 * Boots the game at its menu scene, then reads standard input line by line until it ends, runs
 * each line through Run and prints either the reply or the error's message. Click reaches game
 * code by reflection, and Show lists the scene's active objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game at its menu and forwards typed input, one command a line: click Type.Method [args],
/// key Escape, focus, wait S, show.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		// Scenes.Register must come first, because Boot builds scene 0 at once from whatever
		// builders are registered.
		Engine.Boot(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				Console.WriteLine(Run(words));
			}
			catch (Exception e)
			{
				// method.Invoke in Click wraps a game exception in TargetInvocationException, so
				// the inner message is printed when there is one.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static string Run(string[] words)
	{
		switch (words[0])
		{
			case "click":
				return Click(words);
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
				Engine.RunFrame();
				return "pressed " + words[1];
			case "focus":
				Engine.Focus();
				return "focus given back";
			case "wait":
				Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return "waited " + words[1] + " s";
			case "show":
				return Show();
			default:
				return "unknown command: " + words[0];
		}
	}

	// Calls a public method on the loaded scene's component of that type, as a button does.
	static string Click(string[] words)
	{
		string[] target = words[1].Split('.');
		Type type = typeof(SceneManger).Assembly.GetType(target[0]) ?? throw new ArgumentException("no type " + target[0]);
		Component component = Engine.objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null) ?? throw new ArgumentException("no " + target[0] + " in this scene");
		MethodInfo method = type.GetMethod(target[1]) ?? throw new ArgumentException("no public method " + words[1]);
		// Parameter i takes word i + 2, after the command and the target. A GameObject parameter
		// is looked up by name among the scene's objects, and any other is converted with
		// invariant culture. Too few words throw.
		object[] args = method.GetParameters().Select((p, i) => p.ParameterType == typeof(GameObject)
			? Engine.FindObject(words[i + 2])
			: Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(component, args);
		return "clicked " + words[1];
	}

	static string Show()
	{
		StringBuilder text = new StringBuilder("scene " + Engine.loadedScene + ", saved coins " + Constants.GetSavedCoins());
		foreach (GameObject go in Engine.objects)
		{
			// A hidden panel hides its children too, so they drop out of the listing while it is
			// off.
			if (!go.activeInHierarchy) continue;
			Text label = go.GetComponent<Text>();
			text.Append("\n  " + go.name + (label != null ? ": " + label.text : ""));
		}
		return text.ToString();
	}
}
