using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// the tests share the game's static state: one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the game as the Player does: a fresh run, input frame by frame, and what the screen showed
public static class Game
{
	static StringWriter screen = new StringWriter();
	/// <summary>
	/// Taken once, when Game is first used: every writable static field in the game's assembly,
	/// copied so the game's later changes to those arrays and lists leave the saved value as it
	/// was. Const and readonly fields are neither saved nor restored. Open generic types are
	/// skipped because their statics cannot be read.
	/// </summary>
	static List<KeyValuePair<FieldInfo, object>> launch = typeof(Globe).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))))
		.ToList();

	/// <summary>
	/// This copy is shallow. Arrays, Hashtables and lists get a new container holding the same
	/// elements. Any other object, other dictionaries included, is shared between runs, so a change
	/// inside it carries over to the next test.
	/// </summary>
	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is Hashtable) return ((Hashtable)value).Clone();
		if (value is IList) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	public static string Shown { get { return screen.ToString(); } }

	// a new game: every script's static state as at launch, the engine reset, level "cards" loaded
	public static void Start(string online = "offline", int seed = 1)
	{
		Launch(online, seed);
		Scenes.Start();
	}

	static void Launch(string online, int seed)
	{
		// Copied again on restore, so the saved values stay untouched through every test.
		foreach (KeyValuePair<FieldInfo, object> f in launch) f.Key.SetValue(null, Copy(f.Value));
		Manage.online = online;
		// A fixed seed makes each run's random draws repeat.
		UnityEngine.Random.seed = seed;
		// A fresh writer for each game, so Shown holds only this run's output.
		screen = new StringWriter();
		Engine.Output = screen;
	}

	// a new game run by the Player itself, offline, from these lines of input
	public static void Play(params string[] input)
	{
		Launch("offline", 1);
		Console.SetIn(new StringReader(string.Join("\n", input)));
		Program.Main();
	}

	public static void Wait(int frames) { Engine.Frames(frames); }

	/// <summary>
	/// All the given keys are pressed together in one single frame.
	/// </summary>
	public static void Press(params KeyCode[] keys)
	{
		Input.SetFrame(keys, null, false);
		Engine.Frame();
	}

	public static void Type(string text)
	{
		Input.SetFrame(new KeyCode[0], text, false);
		Engine.Frame();
	}

	public static void Click(float x, float y)
	{
		Input.SetMouse(x, y);
		Input.SetFrame(new KeyCode[0], null, true);
		Engine.Frame();
	}

	// the player's body touches a thing (there is no physics): both get OnTriggerEnter, as Unity sends it
	public static void Touch(GameObject thing)
	{
		// The thing gets the message first, then the body.
		GameObject body = GameObject.Find("capsule_controller");
		thing.SendMessage("OnTriggerEnter", body.GetComponent<BoxCollider>());
		body.SendMessage("OnTriggerEnter", thing.GetComponent<BoxCollider>());
	}

	// the first run to the dealt cards: the menu closed, a name typed, the wisdom cards in the inventory
	public static void ToCards(string name = "Alex", string online = "offline")
	{
		Start(online);
		Wait(60);
		Press(KeyCode.Return);
		Wait(30);
		Type(name);
		Press(KeyCode.Return);
		Wait(120);
	}

	// on from the dealt cards the game's way: a wisdom card read, Space to circle_score, a key to stairway1
	public static void ToStairway()
	{
		ToCards();
		Press(KeyCode.DownArrow);
		Press(KeyCode.Space);
		Wait(40);
		Press(KeyCode.Space);
		Wait(2);
		Assert.Equal("stairway1", Application.loadedLevelName);
	}

	public static void NoErrors()
	{
		// The failure message lists every logged error.
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}
}
