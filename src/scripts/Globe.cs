/*
 * Holds the game's shared state as static fields: progress through chapters and cycles, the player
 * and their answers, editions, settings and sound objects. Its static constructor reads the online
 * mode from a text file before Globe is first used. RestartTheGame destroys the dealt and
 * inventory cards, sets progress, the player's name and the jump and walk values back to their
 * start, and asks for the cards level; InitStaticVarsCardGlobe separately empties the answer and
 * room tallies. UpdateTextReport appends to a running report and the log.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Globe {

	//where the game is
	public static bool firstTime = true;
	public static bool totalFirstTime = true;
	public static bool manageFirstTime = true;
	public static bool totalManageFirstTime = true;
	public static bool resetFlag = false;
	public static int chapter = 0;
	public static int cycle = 0;
	public static float state = 0f;
	public static int pauseWorld = -1;
	public static bool stairTooLong = false;
	public static bool[] stairHintOnce = new bool[5];
	public static int hintCount = 1;
	public static int chapterFourConversationNum = -1;
	public static float[] heightCaps = {9f, 13f, 17f, 21f, 30f};
	public static int collectStars = 0;
	public static int collectStarsThreshold = 10;
	public static List<GameObject> roomStars = new List<GameObject>();
	public static List<GameObject> roomCards = new List<GameObject>();
	public static List<GameObject> cloudStack = new List<GameObject>();
	public static GameObject thePlayer;
	public static Vector3 cardFirstPosition;

	//the player and what was said
	public static string playerName = string.Empty;
	public static bool noName = false;
	public static int playerID = 0;
	public static string gender = "boy";
	public static string displayAnswer = string.Empty;
	public static int[] feelingCount = new int[3];
	/// <summary>
	/// A fixed 40 slots; InitStaticVarsCardGlobe swaps in a new empty array rather than clearing
	/// this one.
	/// </summary>
	public static EncounterObject[] encounterList = new EncounterObject[40];
	public static int encounterCount = 0;
	public static List<EncounterObject> encounterTweets = new List<EncounterObject>();
	public static Hashtable figureFeelings = new Hashtable();
	public static string textReport = string.Empty;

	//editions
	public static List<EditionObject> editionObjects = new List<EditionObject> {
		new EditionObject(1, "Main Edition", 1, 1),
		new EditionObject(2, "Alternate Edition", 1, 1)
	};
	public static int editionActive = 1;
	public static string editionTitle = "Main Edition";
	public static int editionFigureMax = 1;
	public static int editionStatementMax = 1;
	public static string databaseURL = "rehearsalsdata.example";

	//settings
	public static string keySet = "arrows";
	public static int upAndDown = 0;
	public static int leftAndRight = 0;
	public static bool keyHint = true;
	public static bool oneAxisInventory = false;
	public static bool showVersion = false;
	public static bool cheatKeysOn = false;
	public static bool arcade = false;
	public static bool quickBeginning = false;
	public static bool blinkOn = true;
	public static bool bouncersOn = true;
	public static bool encounterBorder = true;

	//sound
	public static bool musicOn = true;
	public static float masterVolume = 1f;
	public static GameObject[] music = new GameObject[1];
	public static GameObject rainSound, windSound, endMusic, doorAmbienceSound;
	public static List<GameObject> doorAmbienceList = new List<GameObject>();
	public static GameObject beep1, chime1, win1, death1;
	public static int deathSound = 1;

	/// <summary>
	/// Runs once, before Globe is first touched. The path is relative, so it is resolved against
	/// the working directory; without the file, Manage.online keeps its own value, and a later line
	/// with the key overrides an earlier one.
	/// </summary>
	static Globe() {
		//RRconfig.txt, next to the game: online=amazon|minimal|offline
		if (File.Exists("RRconfig.txt")) {
			foreach (string line in File.ReadAllLines("RRconfig.txt")) {
				// For "online = minimal" this gives "online " and " minimal", trimmed to minimal;
				// a line with no '=' or with two gives other lengths and is skipped.
				string[] pair = line.Split('=');
				if (pair.Length == 2 && pair[0].Trim() == "online") {
					Manage.online = pair[1].Trim();
				}
			}
		}
	}

	public static void UpdateTextReport(string text) {
		// Each entry on its own line; the report is never trimmed here, not even on restart.
		textReport += text + "\n";
		Debug.Log(text);
	}

	public static bool SpaceKeyValue() {
		// True only in the frame the key goes down, not while it is held.
		return Input.GetKeyDown(KeyCode.Space);
	}

	public static void InitStaticVarsCardGlobe() {
		feelingCount = new int[3];
		encounterList = new EncounterObject[40];
		encounterCount = 0;
		encounterTweets.Clear();
		figureFeelings = new Hashtable();
		roomStars.Clear();
		roomCards.Clear();
		displayAnswer = string.Empty;
	}

	public static void RestartTheGame() {
		//the dealt cards go with the old game
		if (CardHandle.theCards != null) {
			foreach (GameObject card in CardHandle.theCards) {
				Object.Destroy(card);
			}
		}
		foreach (GameObject card in CardHandle.inventory) {
			Object.Destroy(card);
		}
		// totalFirstTime, totalManageFirstTime, the player's ID and gender, the settings, editions
		// and sound are left as they were, so a restart is not the same as a first start.
		firstTime = true;
		manageFirstTime = true;
		resetFlag = false;
		chapter = 0;
		cycle = 0;
		state = 0f;
		stairTooLong = false;
		stairHintOnce = new bool[5];
		hintCount = 1;
		chapterFourConversationNum = -1;
		collectStars = 0;
		playerName = string.Empty;
		noName = false;
		// The same start values as the field declarations, undoing what play changed.
		PlatformerControllerJumping.height = 7f;
		PlatformerControllerJumping.heightBoostCount = 0;
		PlatformerControllerMovement.walkSpeed = 7f;
		Application.LoadLevel("cards");
	}
}
