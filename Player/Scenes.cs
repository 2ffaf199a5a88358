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
			// the Love, Hate and Wisdom decks; the Love/Hate and Wisdom slots beside the inventory bubble; collected cards wait at the left
			for (int i = 0; i < 3; i++)
			{
				Place("card_first_" + i, -6f + i * 1.5f, -3f);
				Place("feel_spot" + i, 1.5f, 2.8f - i * 0.9f);
				Place("wisdom_spot" + i, 3f, 2.8f - i * 0.9f);
			}
			Place("card_ready_spot", -1f, 2.8f);
			Place("manager_level").AddComponent<LoadAnswers>();
		}
		else if (level == "circle_score")
		{
			Place("circle").AddComponent<Circle>();
		}
		else if (level == "intertitleA")
		{
			Place("intertitle").AddComponent<IntertitleMaster>();
		}
		else if (level == "stairway1")
		{
			Place("playerInventoryNode", 3f, 2f, Body(3f, 2f));
			Place("guiPuzzleTexture").AddComponent<GuiHallwayPuzzle>();
			Manager();
			PauseMenu();
			Place("stairway").AddComponent<Manage>();
		}
		else if (level.StartsWith("room_A"))
		{
			Body(0f, 0f);
			Manager();
			Place("guiClockHold").AddComponent<GuiRoom>();
			GameObject bubbles = Place("BubbleManager");
			ConversationManage talk = bubbles.AddComponent<ConversationManage>();
			talk.bubble0 = Bubble("bubble0", 4f, 8f);
			talk.bubble1 = Bubble("bubble1", -4f, 8f);
			Place("conversationTrigger", 5f, 0f).AddComponent<TriggerConversation>();
			if (level == "room_Alast") Place("glitchBackground").AddComponent<BackgroundsFollow>();
			CreateLevel world = Place("level").AddComponent<CreateLevel>();
			world.specialWorld = true;
			world.wantWeBar = false;
			PauseMenu();
		}
		else if (level.StartsWith("room_"))
		{
			// the view follows the body: the backgrounds' Paralax moves by the camera
			GameObject body = Body(0f, 0f);
			GameObject.Find("Main_Camera").transform.parent = body.transform;
			Manager();
			Place("guiClockHold").AddComponent<GuiRoom>();
			Place("we_bar", -10f, 12f).AddComponent<WeBar>();
			Place("coinLove", 12f, 4f).AddComponent<Coin>().driftY = 0.01f;
			Coin hate = Place("coinHate", 24f, 8f).AddComponent<Coin>();
			hate.myFeeling = 1;
			hate.driftY = 0.01f;
			Place("star", 18f, 6f).AddComponent<Star>();
			Place("bouncer", 30f, -2f).AddComponent<Bouncer>();
			LiftPlatform lift = Place("lift", 36f, -2f).AddComponent<LiftPlatform>();
			lift.YChange = 0.1f;
			lift.YLimit = 10f;
			Place("fallTrigger", 0f, -80f).AddComponent<TriggerPosition>().weSpotEnable = true;
			Place("horizon", 0f, -20f).AddComponent<Horizon>().room = 1;
			Place("clouds").AddComponent<CreateParalaxElements>().spriteType = 1;
			Place("sky").AddComponent<starsInSky>();
			Place("skyElement", 0f, 30f).AddComponent<SkyElement>();
			Place("starRotate", 6f, 6f).AddComponent<StarRotate>().type = "move";
			Place("cover");
			Place("lightning");
			Place("storm").AddComponent<Lightning>();
			Place("dissolve", 0f, 20f).AddComponent<DissolveSpawn>();
			Place("hole").AddComponent<HoleAspectRatio>();
			Place("level").AddComponent<CreateLevel>();
			PauseMenu();
		}
		else if (level == "movie")
		{
			Place("Main_Camera").AddComponent<Camera>();
			Place("Intertitle", 0f, 0f, Place("Camera_Credits")).AddComponent<Credits>();
			Place("capsule").AddComponent<Movie>();
			Place("figureColumn").AddComponent<Movie_FigureMany>();
			Place("avatarRunner").AddComponent<Movie_avatar>();
			Place("duplicate").AddComponent<MovieDuplicate>();
			Place("controls").AddComponent<Movie_controlgui>();
		}
		else if (level == "theEnd" || level == "twitter")
		{
			Place("endMenu").AddComponent<EndGameGui>();
		}
	}

	// the player's body and its animation, and the camera on it
	static GameObject Body(float x, float y)
	{
		Place("Main_Camera", x, y).AddComponent<Camera>().orthographicSize = 20f;
		GameObject player = Place("capsule_controller", x, y);
		player.AddComponent<BoxCollider>();
		player.AddComponent<PlatformerController>();
		player.AddComponent<HallwayController>();
		Place("anim", x, y).AddComponent<PlatformAnimation>();
		return player;
	}

	// outside the cards level, LoadAnswers only handles the inventory (Manage and CreateLevel lay it out)
	static void Manager()
	{
		Place("manager_level").AddComponent<LoadAnswers>().DoStart = false;
	}

	static GameObject Bubble(string name, float x, float y)
	{
		GameObject bubble = Place(name, x, y);
		Place("TextMesh", x, y, bubble);
		bubble.AddComponent<ConversationBubble>();
		return bubble;
	}

	// the pause menu, away from the game world: its camera looks at four buttons
	static void PauseMenu()
	{
		GameObject camera = Place("Camera_Menu", 1000f, 1000f);
		camera.AddComponent<Camera>();
		Button("Button_Resolution", "text_res", 1000f, 1002f);
		Button("Button_Restart", "text_restart", 1000f, 1000f);
		Button("Button_Quit", "text_quit", 1000f, 998f);
		Button("Button_X", "text_X", 1006f, 1004f);
		camera.AddComponent<Menu>();
	}

	static void Button(string name, string text, float x, float y)
	{
		Place(name, x, y).AddComponent<BoxCollider>().size = new Vector3(4f, 1f, 1f);
		Place(text, x, y);
	}
}
