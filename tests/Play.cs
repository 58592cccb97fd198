using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Common steps: start a scene of the host's set-ups as a fresh run of the game, hold input for frames, read the screen
static class Play
{
	public static List<string> Log;

	public static void Start(string scene, int seed = 7)
	{
		Scenes.Install();
		// A new list each start, so NoErrors sees only this run's output.
		Host.Output = (Log = new List<string>()).Add;
		// A fixed seed, so random draws repeat between runs.
		UnityEngine.Random.seed = seed;
		// the statics a new run of the game begins with
		Static(typeof(GlobalVariables), "bIsGamePaused", false);
		Static(typeof(ButtonBehavior), "ActiveMenu", ButtonBehavior.Menus.MainMenu);
		Host.Start(scene);
	}

	/// <summary>
	/// GetField returns null if the field is renamed or made public, and SetValue then throws.
	/// </summary>
	static void Static(Type type, string field, object value) =>
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

	// n frames with these held
	public static void Frames(int n, params string[] held)
	{
		Host.Hold(held);
		Host.Frame(n);
	}

	// held for one frame, then n frames with nothing held
	public static void Press(string held, int n = 1)
	{
		// Split on spaces, so "A B" holds both for that frame.
		Frames(1, held.Split(' '));
		Frames(n);
	}

	// From the slot machine, a set-up chosen by keys: CapsLock, then the digits of balls, arena, rules and modifier;
	// then through the intro into the running round
	public static void Arena(string digits, bool intro = true)
	{
		Start("SlotMachine");
		Frames(1);
		Press("CapsLock");
		foreach (char digit in digits)
			Press(digit.ToString());
		if (intro)
			Frames(160);
	}

	public static string Text(string path)
	{
		GameObject g = GameObject.Find(path);
		// A TextMesh is read before a UI Text.
		return g.GetComponent<TextMesh>() != null ? g.GetComponent<TextMesh>().text : g.GetComponent<Text>().text;
	}

	public static Vector3 At(string path) => GameObject.Find(path).transform.position;

	public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	/// <summary>
	/// player counts from 1.
	/// </summary>
	public static PlayerScoreInfo Score(int player) => Constants.FindScoreManager().GetUnsortedPlayers()[player - 1];

	// what a ball does when it hits a player
	public static void Hit(int shooter, int victim) => Find<BallEventManager>().SendHitEvent(shooter, victim);

	public static bool Playing(Sounds sound) =>
		UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == sound.ToString());

	// nothing logged an exception or one of the game's error messages
	public static void NoErrors() => Assert.DoesNotContain(Log, l => l.StartsWith("No ") || Errors.Any(l.Contains));

	/// <summary>
	/// Fragments without the first letter match either case, as "rror" does in "Error" and "error".
	/// </summary>
	static readonly string[] Errors = { "Exception", "rror", "nvalid", "Attempted", "Already", "wrong", "no receiver" };
}
