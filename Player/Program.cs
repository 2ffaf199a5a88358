// The host: starts the game at level "cards" and plays one frame for each line of standard input:
// KeyCode names pressed in that frame, "mouse X Y", "click", "type TEXT", "wait N" (N frames with no input), or
// "touch NAME" or "touch PARENT/NAME": the player's body touches the nearest object of that name (there is no physics:
// OnTriggerEnter).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null && !Engine.QuitRequested)
		{
			Play(line);
		}
		// After input ends or quit is requested, 180 more frames play with no input.
		Engine.Frames(180);
		return 0;
	}

	static void Play(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank line plays no frame.
		if (words.Length == 0) return;
		if (words[0] == "wait")
		{
			Engine.Frames(int.Parse(words[1]));
			return;
		}
		if (words[0] == "touch")
		{
			// Drops "touch " and keeps the rest as typed, so a name may hold spaces.
			Touch(line.Trim().Substring(6));
			return;
		}
		List<KeyCode> keys = new List<KeyCode>();
		string text = null;
		bool click = false;
		for (int i = 0; i < words.Length; i++)
		{
			// "type" takes the rest of the line, spaces included, as text; words before it still
			// count in the same frame.
			if (words[i] == "type") { text = line.Trim().Substring(line.Trim().IndexOf("type") + 4).TrimStart(); break; }
			else if (words[i] == "click") click = true;
			else if (words[i] == "mouse") { Input.SetMouse(float.Parse(words[i + 1]), float.Parse(words[i + 2])); i += 2; }
			else keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[i], true));
		}
		Input.SetFrame(keys, text, click);
		Engine.Frame();
	}

	// NAME, or PARENT/NAME: the nearest collider of that name (under a parent of that name), else the scene object
	static void Touch(string path)
	{
		int slash = path.LastIndexOf('/');
		string name = path.Substring(slash + 1), parent = slash < 0 ? null : path.Substring(0, slash);
		GameObject body = GameObject.Find("capsule_controller");
		Collider touched = null;
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
		{
			// Among equally near matches the collider found first is kept.
			if (c.name == name && (parent == null || (c.transform.parent != null && c.transform.parent.name == parent)) && (touched == null || Vector3.Distance(c.transform.position, body.transform.position) < Vector3.Distance(touched.transform.position, body.transform.position))) touched = c;
		}
		// Only a plain NAME falls back; an object found there without a BoxCollider still ends as
		// "nothing".
		Transform scene = touched == null && parent == null ? UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name) : null;
		if (scene != null) touched = scene.GetComponent<BoxCollider>();
		if (touched == null)
		{
			Engine.Log("[touch] nothing called " + path + " is here");
			return;
		}
		// Each side gets the message with the other's collider, then one frame plays.
		touched.SendMessage("OnTriggerEnter", body.GetComponent<BoxCollider>());
		body.SendMessage("OnTriggerEnter", touched);
		Engine.Frame();
	}
}
