/*
 * Runs a scripted two-bubble dialogue. Start fills theConversation, whose rows are conversations
 * and whose columns are successive lines. Each entry begins with two digits, an inventory flag and
 * the speaking bubble's index, followed by the text. In room_Alast, SayIt always reads row 5;
 * elsewhere it reads the row numbered by Globe.chapterFourConversationNum. Each accepted press
 * hides both bubbles and shows the next line. After a line whose flag is 1, the next press shows
 * the inventory cards instead, and Update then passes confirm presses to the highlighted card.
 */
using UnityEngine;

public class ConversationManage : MonoBehaviour
{
	public GameObject bubble0;

	public GameObject bubble1;

	private int lineIndex;

	private bool inventoryTime;

	public bool sayIsReady;

	public bool parentInventory;

	/// <summary>
	/// Index 0 and index 1 match the speaker digit stored in each line.
	/// </summary>
	private ConversationBubble[] bubbleScript = new ConversationBubble[2];

	/// <summary>
	/// Six conversations of up to nine lines; entries that are never filled stay null.
	/// </summary>
	private string[,] theConversation = new string[6, 9];

	/// <summary>
	/// Starts large so the first press is accepted. SayIt resets it to 0 and requires it to exceed
	/// 10, so more than ten counted frames must pass between lines.
	/// </summary>
	private int buttonPause = 9000;

	private void Start()
	{
		bubbleScript[0] = bubble0.GetComponent<ConversationBubble>();
		bubbleScript[1] = bubble1.GetComponent<ConversationBubble>();
		lineIndex = 0;
		string space = " ";
		// With no player name, the greeting reads "Hey," rather than "Hey ,".
		if (Globe.playerName == string.Empty)
		{
			space = string.Empty;
		}
		// Rows 0 to 4 are only filled outside room_Alast; row 5 is filled in every level.
		if (Application.loadedLevelName != "room_Alast")
		{
			// Each of these conversations opens with the figure's name, reworded by
			// AdjustFigureName and shown in bubble 0.
			theConversation[0, 0] = "00" + AdjustFigureName();
			theConversation[0, 1] = "01Hey" + space + Globe.playerName + ", it's \nbeen a while.";
			theConversation[0, 2] = "01Let me give you \na couple of \nstrong things to say.";
			theConversation[0, 3] = "00Thanks.";
			theConversation[0, 4] = "01We're different \nthan we were, \naren't we?";
			theConversation[0, 5] = "00Yes.";
			theConversation[0, 6] = "11What do you \nthink now?";
			theConversation[1, 0] = "00" + AdjustFigureName();
			theConversation[1, 1] = "01Hey" + space + Globe.playerName + ", you've \nbeen thinking \nabout the past.";
			theConversation[1, 2] = "01You are almost ready\nto wrap this up.";
			theConversation[1, 3] = "00Ok.";
			theConversation[1, 4] = "11What's on \nyour mind now?";
			theConversation[2, 0] = "00" + AdjustFigureName();
			theConversation[2, 1] = "01Hey" + space + Globe.playerName + ",";
			theConversation[2, 2] = "01In the stairway, \ntry jumping to \nthe last door.";
			theConversation[2, 3] = "00Ok.";
			theConversation[2, 4] = "11What do you \nthink now?";
			theConversation[3, 0] = "00" + AdjustFigureName();
			theConversation[3, 1] = "01Hey" + space + Globe.playerName + ",";
			theConversation[3, 2] = "01In the stairway, \nthe last door \nis a big jump away.";
			theConversation[3, 3] = "00Ok.";
			theConversation[3, 4] = "11What's on \nyour mind?";
			theConversation[4, 0] = "00" + AdjustFigureName();
			theConversation[4, 1] = "01Hey" + space + Globe.playerName + ",";
			theConversation[4, 2] = "01You're basically done here.";
			theConversation[4, 3] = "00Ok.";
			theConversation[4, 4] = "11What do you \nthink now?";
			// After any encounters, TallyConversation overwrites some lines with remarks based on
			// how the player treated the figures.
			if (Globe.encounterCount > 0)
			{
				TallyConversation();
			}
			// Lays a faint drifting wall pattern of 11 rows by 10 columns, stepping down from y
			// 80, in levels whose name lacks "last".
			if (!Application.loadedLevelName.Contains("last"))
			{
				float patternAlpha = 0.1f;
				float startPatternX = -19f;
				int columns = 10;
				int rows = 11;
				float patternX = startPatternX;
				float patternWidth = 9.37f;
				float patternY = 80f;
				float stepY = -patternWidth;
				for (int row = 0; row < rows; row++)
				{
					for (int column = 0; column < columns; column++)
					{
						GameObject pattern = (GameObject)Instantiate(Resources.Load("wallPattern1"));
						pattern.transform.position = new Vector3(patternX, patternY, 25f);
						pattern.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, patternAlpha);
						pattern.transform.localScale = new Vector3(0.655022f, 0.655022f, 1f);
						pattern.AddComponent<Wallpaper>();
						pattern.GetComponent<Wallpaper>().SetUp(0f, stepY * rows, 55f, false, 0.02f);
						patternX += patternWidth;
					}
					patternX = startPatternX;
					patternY += stepY;
				}
			}
		}
		theConversation[5, 0] = "01Hi" + space + Globe.playerName + ",";
		theConversation[5, 1] = "01I miss you all.";
		theConversation[5, 2] = "00I wish you \ncould return.";
		theConversation[5, 3] = "01Me too. \nNow it is time for you \nto return.";
		theConversation[5, 4] = "11What do you \nwant to say?";
		inventoryTime = false;
		// Incremented every time this manager starts, so the row SayIt uses outside room_Alast is
		// the count after this increment.
		Globe.chapterFourConversationNum++;
		buttonPause = 9000;
	}

	/// <summary>
	/// Strips line breaks and replaces a name containing either of two fragments with a fixed full
	/// name; any other name is returned unchanged.
	/// </summary>
	private string CleanFigure(string tFigure)
	{
		string figure = tFigure.Replace("\n", string.Empty);
		string result = figure;
		if (figure.Contains("Pope"))
		{
			result = "Pope Francis";
		}
		if (figure.Contains("Jong-un"))
		{
			result = "Kim Jong-un";
		}
		return result;
	}

	public void SayIt()
	{
		if (sayIsReady && buttonPause > 10)
		{
			buttonPause = 0;
			bubbleScript[0].updateMe(false, string.Empty);
			bubbleScript[1].updateMe(false, string.Empty);
			if (!inventoryTime)
			{
				// Row 5 is the default and is kept in room_Alast.
				int conversationNum = 5;
				if (!Application.loadedLevelName.Contains("room_Alast"))
				{
					conversationNum = Globe.chapterFourConversationNum;
					// Favors runs before lineIndex advances, so its checks for lineIndex 2 fire as
					// the third line is about to be shown.
					Favors();
				}
				string lineToSay = theConversation[conversationNum, lineIndex];
				// For "01Hey..." the inventory flag is 0, bubble 1 speaks, and the text is
				// "Hey...". For "11What do you..." bubble 1 asks the question and the next press
				// opens the inventory.
				int.TryParse(lineToSay[0].ToString(), out int opensInventory);
				int.TryParse(lineToSay[1].ToString(), out int speaker);
				string line = string.Empty;
				// Everything after the two-digit prefix is the displayed text.
				for (int i = 2; i < lineToSay.Length; i++)
				{
					line += lineToSay[i].ToString();
				}
				bubbleScript[speaker].updateMe(true, line);
				if (opensInventory == 1)
				{
					inventoryTime = true;
				}
				lineIndex++;
			}
			else
			{
				// The inventory is placed over bubble 0, taking its position and scale, and is
				// parented to it with a scale of 7 when parentInventory is set.
				CardHandle.InventoryVisible(true);
				CardHandle.inventorySprite.transform.position = bubble0.transform.position;
				CardHandle.inventorySprite.transform.localScale = bubble0.transform.localScale;
				if (parentInventory)
				{
					CardHandle.inventorySprite.transform.localScale = new Vector3(7f, 7f, 7f);
					CardHandle.inventorySprite.transform.parent = bubble0.transform;
				}
				// When slot 3 is filled, slots 3 to 5 are moved onto the three wisdom spots, one
				// unit toward the camera.
				if (CardHandle.inventory[3] != null)
				{
					CardHandle.inventory[3].transform.position = GameObject.Find("wisdom_spot0").transform.position;
					CardHandle.inventory[3].transform.Translate(0f, 0f, -1f);
					CardHandle.inventory[4].transform.position = GameObject.Find("wisdom_spot1").transform.position;
					CardHandle.inventory[4].transform.Translate(0f, 0f, -1f);
					CardHandle.inventory[5].transform.position = GameObject.Find("wisdom_spot2").transform.position;
					CardHandle.inventory[5].transform.Translate(0f, 0f, -1f);
				}
				// All six slots have their card borders hidden.
				for (int j = 0; j < 6; j++)
				{
					if (CardHandle.inventory[j] != null)
					{
						CardHandle.inventory[j].GetComponent<CardHandle>().myBorder.GetComponent<MeshRenderer>().enabled = false;
					}
				}
				GameObject.Find("manager_level").GetComponent<LoadAnswers>().TallyToggleChoices(0f, false);
			}
		}
	}

	private void Update()
	{
		if (!Globe.firstTime)
		{
			// While the inventory is shown and no menu is open, space, Fire1 or Return confirms
			// the card held in togglePick.
			if (CardHandle.inventorySprite.GetComponent<MeshRenderer>().enabled && MenuGui.menuGui < 0 && (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) && CardHandle.togglePick != null)
			{
				CardHandle.togglePick.GetComponent<CardHandle>().PlatformLevelCardChosen();
			}
			// Counts frames since the last accepted line; this only happens outside the first
			// playthrough.
			buttonPause++;
		}
	}

	/// <summary>
	/// When the current category's level range begins at 1 and the third line is due, the
	/// highest-index card in feeling stacks 0 and 1 is brought just below the player with a bubble
	/// and border clip. When the range begins at 3, jump height is raised to at least 19.
	/// </summary>
	private void Favors()
	{
		int category = Manage.currentCategory;
		GameObject player = GameObject.Find("capsule_controller");
		if (Manage.levelRangeBegin[category] == 1 && lineIndex == 2)
		{
			int variation = 1;
			for (int i = 0; i < 2; i++)
			{
				// Scans down from index 11 and stops at the first card found, so each stack gives
				// one card: the first gets bubble31 and the second bubble32.
				for (int j = 11; j >= 0; j--)
				{
					if (CardHandle.theCards[i, j] != null)
					{
						CardHandle.theCards[i, j].transform.position = player.transform.position + new Vector3(0f, -0.5f, 0f);
						tk2dAnimatedSprite anim = CardHandle.theCards[i, j].GetComponent<tk2dAnimatedSprite>();
						string bubbleClip = "bubble3" + variation;
						variation++;
						if (anim.GetClipByName(bubbleClip) != null)
						{
							anim.Play(bubbleClip);
						}
						tk2dAnimatedSprite borderAnim = CardHandle.theCards[i, j].GetComponent<CardHandle>().myBorder.GetComponent<tk2dAnimatedSprite>();
						string borderClip = "bubbleBorder_" + Manage.currentCategory + "_" + Random.Range(1, 3);
						if (borderAnim.GetClipByName(borderClip) != null)
						{
							borderAnim.Play(borderClip);
						}
						break;
					}
				}
			}
		}
		if (Manage.levelRangeBegin[category] == 3 && lineIndex == 2 && PlatformerControllerJumping.height < 19f)
		{
			PlatformerControllerJumping.height = 19f;
		}
	}

	private string AdjustFigureName()
	{
		string figureName = Manage.currentFigureName;
		// For example, "Your Boss" becomes "My Boss". It doesn't start with "Y", so "You" turns
		// into "I", and the result is ". . . My Boss". A name starting with "You" gets "Me"
		// instead.
		figureName = figureName.Replace("Your", "My");
		if (figureName[0].ToString() == "Y" || figureName.Contains("Wanted to Play"))
		{
			figureName = figureName.Replace("You", "Me");
		}
		else
		{
			figureName = figureName.Replace("You", "I");
		}
		figureName = ". . . " + figureName;
		return figureName;
	}

	private void TallyConversation()
	{
		// Tallies feelings over the 30 encounter slots and rewrites lines in rows 0, 1 and 2 to
		// match.
		int[] feelingTotals = new int[3];
		float encounters = 0f;
		float wiseShare = 0.55f;
		for (int i = 0; i < 30; i++)
		{
			EncounterObject encounterObject = Globe.encounterList[i];
			if (encounterObject != null)
			{
				feelingTotals[encounterObject.myFeeling]++;
				encounters += 1f;
			}
		}
		int mostFelt = 0;
		// Feeling 2 wins only with at least a 55% share. With 6 of 11 encounters at feeling 2,
		// 6/11 ≈ 0.545 falls short, so the choice goes to whichever of feelings 0 and 1 is larger,
		// and a tie goes to 0.
		if (feelingTotals[2] / encounters >= wiseShare)
		{
			mostFelt = 2;
		}
		else if (feelingTotals[1] > feelingTotals[0])
		{
			mostFelt = 1;
		}
		// This default text is kept only when feeling 2 won.
		theConversation[0, 4] = "01You didn't give \nyour opinion much today. \nBut your wisdom \nis appreciated.";
		if (mostFelt == 0)
		{
			theConversation[0, 4] = "01You were kind today. \nGiving your opinion is \nthe point of all this.";
		}
		if (mostFelt == 1)
		{
			theConversation[0, 4] = "01It is good \nyou were mean today. \nYou were very clear.";
		}
		theConversation[0, 5] = "00Ok.";
		// 999 matches no slot, so this finds the overall strongest non-category-3 encounter.
		int strongest = FindMax(999);
		string ofWhom = " of him";
		// Sprite numbers above 99, except 255, read as "her". 253 is checked afterwards because it
		// is also above 99 and must override with "them". Categories 0 and 3 drop the phrase
		// altogether.
		if (int.Parse(Globe.encounterList[strongest].mySprite) > 99 && int.Parse(Globe.encounterList[strongest].mySprite) != 255)
		{
			ofWhom = " of her";
		}
		if (int.Parse(Globe.encounterList[strongest].mySprite) == 253)
		{
			ofWhom = " of them";
		}
		if (Globe.encounterList[strongest].myCategory == 0 || Globe.encounterList[strongest].myCategory == 3)
		{
			ofWhom = string.Empty;
		}
		theConversation[1, 2] = "01And by the way, \n" + CleanFigure(Globe.encounterList[strongest].myFigure) + "\nappreciated what you said.";
		if (Globe.encounterList[strongest].myFeeling == 1)
		{
			theConversation[1, 2] = "01And by the way, \ngood for you for telling \n" + CleanFigure(Globe.encounterList[strongest].myFigure) + "\nwhat you really think" + ofWhom + ".";
		}
		// The runner-up excludes the strongest slot, so the two remarks name different encounters.
		int nextStrongest = FindMax(strongest);
		string his = "his";
		string he = "he";
		string was = "was";
		string has = "'s";
		if (int.Parse(Globe.encounterList[nextStrongest].mySprite) > 99 && int.Parse(Globe.encounterList[nextStrongest].mySprite) != 255)
		{
			his = "her";
			he = "she";
		}
		if (int.Parse(Globe.encounterList[nextStrongest].mySprite) == 253)
		{
			his = "their";
			he = "they";
			was = "were";
			has = "'ve";
		}
		theConversation[2, 2] = "01When you \nsaid something mean to \n" + CleanFigure(Globe.encounterList[nextStrongest].myFigure) + ",\nI wonder what " + he + " thought.";
		theConversation[2, 3] = "01That is, \n" + he + "'s had time to ponder \n" + his + " life since " + his + " death.";
		if (Globe.encounterList[nextStrongest].myFeeling == 0)
		{
			theConversation[2, 2] = "01When you \nsaid something kind to \n" + CleanFigure(Globe.encounterList[nextStrongest].myFigure) + ",\nI wonder if " + he + " " + was + " moved...";
			theConversation[2, 3] = "01...because " + he + has + " \nprobably heard many opinions \nsince " + he + has + " \nbeen dead.";
		}
		// Outside category 2, the reflective second line becomes the player's "Ok." and the
		// question sits at index 4. In category 2, both remarks stay, and the "Ok." and the
		// question shift to indexes 4 and 5.
		if (Globe.encounterList[nextStrongest].myCategory != 2)
		{
			theConversation[2, 3] = "00Ok.";
			theConversation[2, 4] = "11What do you \nwant to say \nto me?";
		}
		else
		{
			theConversation[2, 4] = "00Ok.";
			theConversation[2, 5] = "11What do you \nwant to say \nto me?";
		}
	}

	/// <summary>
	/// Returns the slot with the highest myNum, skipping category 3 and the excluded index. Because
	/// the comparison is strict, ties keep the earliest slot, and if no slot qualifies the result
	/// is 0.
	/// </summary>
	private int FindMax(int maxException)
	{
		int result = 0;
		int strongestNum = -1000;
		for (int i = 0; i < 30; i++)
		{
			EncounterObject encounterObject = Globe.encounterList[i];
			if (encounterObject != null && encounterObject.myNum > strongestNum && i != maxException && encounterObject.myCategory != 3)
			{
				strongestNum = encounterObject.myNum;
				result = i;
			}
		}
		return result;
	}
}
