using System;
using UnityEngine;

public class ConversationManage : MonoBehaviour
{
	public GameObject bubble0;

	public GameObject bubble1;

	private int lineIndex;

	private bool inventoryTime;

	public bool sayIsReady;

	public bool parentInventory;

	private ConversationBubble[] bubbleScript = new ConversationBubble[2];

	private string[,] theConversation = new string[6, 9];

	private int buttonPause = 9000;

	private void Start()
	{
		bubbleScript[0] = bubble0.GetComponent<ConversationBubble>();
		bubbleScript[1] = bubble1.GetComponent<ConversationBubble>();
		lineIndex = 0;
		string text = " ";
		if (Globe.playerName == string.Empty)
		{
			text = string.Empty;
		}
		if (Application.loadedLevelName != "room_Alast")
		{
			theConversation[0, 0] = "00" + AdjustFigureName();
			theConversation[0, 1] = "01Hey" + text + Globe.playerName + ", it's \nbeen a while.";
			theConversation[0, 2] = "01Let me give you \na couple of \nstrong things to say.";
			theConversation[0, 3] = "00Thanks.";
			theConversation[0, 4] = "01We're different \nthan we were, \naren't we?";
			theConversation[0, 5] = "00Yes.";
			theConversation[0, 6] = "11What do you \nthink now?";
			theConversation[1, 0] = "00" + AdjustFigureName();
			theConversation[1, 1] = "01Hey" + text + Globe.playerName + ", you've \nbeen thinking \nabout the past.";
			theConversation[1, 2] = "01You are almost ready\nto wrap this up.";
			theConversation[1, 3] = "00Ok.";
			theConversation[1, 4] = "11What's on \nyour mind now?";
			theConversation[2, 0] = "00" + AdjustFigureName();
			theConversation[2, 1] = "01Hey" + text + Globe.playerName + ",";
			theConversation[2, 2] = "01In the stairway, \ntry jumping to \nthe last door.";
			theConversation[2, 3] = "00Ok.";
			theConversation[2, 4] = "11What do you \nthink now?";
			theConversation[3, 0] = "00" + AdjustFigureName();
			theConversation[3, 1] = "01Hey" + text + Globe.playerName + ",";
			theConversation[3, 2] = "01In the stairway, \nthe last door \nis a big jump away.";
			theConversation[3, 3] = "00Ok.";
			theConversation[3, 4] = "11What's on \nyour mind?";
			theConversation[4, 0] = "00" + AdjustFigureName();
			theConversation[4, 1] = "01Hey" + text + Globe.playerName + ",";
			theConversation[4, 2] = "01You're basically done here.";
			theConversation[4, 3] = "00Ok.";
			theConversation[4, 4] = "11What do you \nthink now?";
			if (Globe.encounterCount > 0)
			{
				TallyConversation();
			}
			if (!Application.loadedLevelName.Contains("last"))
			{
				float num = 0.1f;
				float num2 = -19f;
				int num3 = 10;
				float num4 = 8f * 10f;
				int num5 = 11;
				float num6 = num2;
				float num7 = 9.37f;
				float num8 = num4;
				float num9 = -num7;
				for (int i = 0; i < num5; i++)
				{
					for (int j = 0; j < num3; j++)
					{
						GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("wallPattern1"));
						gameObject.transform.position = new Vector3(num6, num8, 25f);
						gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, num);
						gameObject.transform.localScale = new Vector3(0.655022f, 0.655022f, 1f);
						gameObject.AddComponent<Wallpaper>();
						gameObject.GetComponent<Wallpaper>().SetUp(0f, num9 * (float)num5, 55f, false, 0.02f);
						num6 += num7;
					}
					num6 = num2;
					num8 += num9;
				}
			}
		}
		theConversation[5, 0] = "01Hi" + text + Globe.playerName + ",";
		theConversation[5, 1] = "01I miss you all.";
		theConversation[5, 2] = "00I wish you \ncould return.";
		theConversation[5, 3] = "01Me too. \nNow it is time for you \nto return.";
		theConversation[5, 4] = "11What do you \nwant to say?";
		inventoryTime = false;
		Globe.chapterFourConversationNum++;
		buttonPause = 9000;
	}

	private string CleanFigure(string tFigure)
	{
		string result;
		string text = result = tFigure.Replace("\n", string.Empty);
		if (text.Contains("Pope"))
		{
			result = "Pope Francis";
		}
		if (text.Contains("Jong-un"))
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
				int num = 5;
				if (!Application.loadedLevelName.Contains("room_Alast"))
				{
					num = Globe.chapterFourConversationNum;
					Favors();
				}
				string lineToSay = theConversation[num, lineIndex];
				int.TryParse(lineToSay[0].ToString(), out int result);
				int.TryParse(lineToSay[1].ToString(), out int result2);
				string text = string.Empty;
				for (int i = 2; i < lineToSay.Length; i++)
				{
					text += lineToSay[i].ToString();
				}
				bubbleScript[result2].updateMe(true, text);
				if (result == 1)
				{
					inventoryTime = true;
				}
				lineIndex++;
			}
			else
			{
				CardHandle.InventoryVisible(true);
				CardHandle.inventorySprite.transform.position = bubble0.transform.position;
				CardHandle.inventorySprite.transform.localScale = bubble0.transform.localScale;
				if (parentInventory)
				{
					CardHandle.inventorySprite.transform.localScale = new Vector3(7f, 7f, 7f);
					CardHandle.inventorySprite.transform.parent = bubble0.transform;
				}
				if (CardHandle.inventory[3] != null)
				{
					CardHandle.inventory[3].transform.position = GameObject.Find("wisdom_spot0").transform.position;
					CardHandle.inventory[3].transform.Translate(0f, 0f, -1f);
					CardHandle.inventory[4].transform.position = GameObject.Find("wisdom_spot1").transform.position;
					CardHandle.inventory[4].transform.Translate(0f, 0f, -1f);
					CardHandle.inventory[5].transform.position = GameObject.Find("wisdom_spot2").transform.position;
					CardHandle.inventory[5].transform.Translate(0f, 0f, -1f);
				}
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
			if (CardHandle.inventorySprite.GetComponent<MeshRenderer>().enabled && MenuGui.menuGui < 0 && (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) && CardHandle.togglePick != null)
			{
				CardHandle.togglePick.GetComponent<CardHandle>().PlatformLevelCardChosen();
			}
			buttonPause++;
		}
	}

	private void Favors()
	{
		int num = Manage.currentCategory;
		GameObject gameObject = GameObject.Find("capsule_controller");
		if (Manage.levelRangeBegin[num] == 1 && lineIndex == 2)
		{
			int num2 = 1;
			for (int i = 0; i < 2; i++)
			{
				for (int num3 = 11; num3 >= 0; num3--)
				{
					if (CardHandle.theCards[i, num3] != null)
					{
						CardHandle.theCards[i, num3].transform.position = gameObject.transform.position + new Vector3(0f, -0.5f, 0f);
						tk2dAnimatedSprite component = CardHandle.theCards[i, num3].GetComponent<tk2dAnimatedSprite>();
						string text = "bubble3" + num2;
						num2++;
						if (component.GetClipByName(text) != null)
						{
							component.Play(text);
						}
						tk2dAnimatedSprite component2 = CardHandle.theCards[i, num3].GetComponent<CardHandle>().myBorder.GetComponent<tk2dAnimatedSprite>();
						string text2 = "bubbleBorder";
						text2 = text2 + "_" + Manage.currentCategory + "_" + UnityEngine.Random.Range(1, 3);
						if (component2.GetClipByName(text2) != null)
						{
							component2.Play(text2);
						}
						break;
					}
				}
			}
		}
		if (Manage.levelRangeBegin[num] == 3 && lineIndex == 2 && PlatformerControllerJumping.height < 19f)
		{
			PlatformerControllerJumping.height = 19f;
		}
	}

	private string AdjustFigureName()
	{
		string text = Manage.currentFigureName;
		text = text.Replace("Your", "My");
		if (text[0].ToString() == "Y" || text.Contains("Wanted to Play"))
		{
			text = text.Replace("You", "Me");
		}
		else
		{
			text = text.Replace("You", "I");
		}
		text = ". . . " + text;
		return text;
	}

	private void TallyConversation()
	{
		int[] array = new int[3];
		float num = 0f;
		float num2 = 0.55f;
		for (int i = 0; i < 30; i++)
		{
			EncounterObject encounterObject = Globe.encounterList[i];
			if (encounterObject != null)
			{
				array[encounterObject.myFeeling]++;
				num += 1f;
			}
		}
		int num3 = 0;
		if ((float)array[2] / num >= num2)
		{
			num3 = 2;
		}
		else if (array[1] > array[0])
		{
			num3 = 1;
		}
		theConversation[0, 4] = "01You didn't give \nyour opinion much today. \nBut your wisdom \nis appreciated.";
		if (num3 == 0)
		{
			theConversation[0, 4] = "01You were kind today. \nGiving your opinion is \nthe point of all this.";
		}
		if (num3 == 1)
		{
			theConversation[0, 4] = "01It is good \nyou were mean today. \nYou were very clear.";
		}
		theConversation[0, 5] = "00Ok.";
		int num4 = FindMax(999);
		string text = " of him";
		if (int.Parse(Globe.encounterList[num4].mySprite) > 99 && int.Parse(Globe.encounterList[num4].mySprite) != 255)
		{
			text = " of her";
		}
		if (int.Parse(Globe.encounterList[num4].mySprite) == 253)
		{
			text = " of them";
		}
		if (Globe.encounterList[num4].myCategory == 0 || Globe.encounterList[num4].myCategory == 3)
		{
			text = string.Empty;
		}
		theConversation[1, 2] = "01And by the way, \n" + CleanFigure(Globe.encounterList[num4].myFigure) + "\nappreciated what you said.";
		if (Globe.encounterList[num4].myFeeling == 1)
		{
			theConversation[1, 2] = "01And by the way, \ngood for you for telling \n" + CleanFigure(Globe.encounterList[num4].myFigure) + "\nwhat you really think" + text + ".";
		}
		int num5 = FindMax(num4);
		string text2 = "his";
		string text3 = "he";
		string text4 = "was";
		string text5 = "'s";
		if (int.Parse(Globe.encounterList[num5].mySprite) > 99 && int.Parse(Globe.encounterList[num5].mySprite) != 255)
		{
			text2 = "her";
			text3 = "she";
		}
		if (int.Parse(Globe.encounterList[num5].mySprite) == 253)
		{
			text2 = "their";
			text3 = "they";
			text4 = "were";
			text5 = "'ve";
		}
		theConversation[2, 2] = "01When you \nsaid something mean to \n" + CleanFigure(Globe.encounterList[num5].myFigure) + ",\nI wonder what " + text3 + " thought.";
		theConversation[2, 3] = "01That is, \n" + text3 + "'s had time to ponder \n" + text2 + " life since " + text2 + " death.";
		if (Globe.encounterList[num5].myFeeling == 0)
		{
			theConversation[2, 2] = string.Concat(new string[]
			{
				"01When you \nsaid something kind to \n",
				CleanFigure(Globe.encounterList[num5].myFigure),
				",\nI wonder if ",
				text3,
				" ",
				text4,
				" moved..."
			});
			theConversation[2, 3] = "01...because " + text3 + text5 + " \nprobably heard many opinions \nsince " + text3 + text5 + " \nbeen dead.";
		}
		if (Globe.encounterList[num5].myCategory != 2)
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

	private int FindMax(int maxException)
	{
		int result = 0;
		int num = -1000;
		for (int i = 0; i < 30; i++)
		{
			EncounterObject encounterObject = Globe.encounterList[i];
			if (encounterObject != null && encounterObject.myNum > num && i != maxException && encounterObject.myCategory != 3)
			{
				num = encounterObject.myNum;
				result = i;
			}
		}
		return result;
	}
}
