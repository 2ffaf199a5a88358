// The host's part of each level: the scene objects the level's scripts start from (Unity's scenes are not shipped).
// Everything else a script finds by name is a blank placeholder.
using UnityEngine;

public static class Scenes
{
	// a run of the game: level "cards" with its manager_level, as the first scene starts
	public static void Start()
	{
		Engine.Reset();
		Engine.SceneBuilder = Build;
		Engine.LoadLevel("cards");
	}

	public static GameObject Place(string name, float x = 0f, float y = 0f, GameObject parent = null)
	{
		GameObject g = Engine.Placeholder(name, parent == null ? null : parent.transform);
		g.transform.position = new Vector3(x, y, 0f);
		return g;
	}

	public static void Build(string level)
	{
		if (level == "cards")
		{
			Place("spacebarTextMesh", 0f, 0f, Place("spacebar"));
			Place("spacebar_alternativeTextMesh", 0f, 0f, Place("spacebar_alternative"));
			Place("manager_level").AddComponent<LoadAnswers>();
		}
	}
}
