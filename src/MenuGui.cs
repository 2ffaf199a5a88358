/*
 * Runs a full-screen menu overlay that is driven by the static menuGui state: -1 hides it, 1 is
 * the main menu, 2 is a connection notice, 3 is an edition picker and 4 is an idle-restart
 * warning. Update turns key and axis input into steps through a wrapping row index, acts on
 * confirm presses and counts idle time. OnGUI draws the screen that menuGui selects and paints the
 * row at toggleMenuNum red. Because menuGui is static, its value is shared by every instance and
 * outlives scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuGui : MonoBehaviour
{
	public GUIStyle menuData;
	public GUIStyle menuBackData;
	public GUIStyle menuEditionsData;
	public static int menuGui;
	
	/// <summary>
	/// Lowest selectable row. It becomes 2 in the theEnd scene, where the first two rows are not
	/// drawn.
	/// </summary>
	public int minimum = 0;
	public int toggleMenuNum;
	/// <summary>
	/// Idle counter measured in sixtieths of a second, so 60 units equal one second at any frame
	/// rate.
	/// </summary>
	float showCount = 0;
	/// <summary>
	/// Stays true until CloseMenu first runs, and OnGUI uses it to pick the start-up labels.
	/// </summary>
	bool firstTime = true;
	/// <summary>
	/// The warning appears after 28*60 = 1680 units of idle time, and a restart follows after
	/// (28+14)*60 = 2520 units.
	/// </summary>
	int secondsUntilMessage = 28;
	int secondsUntilRestart = 14;
	
	/// <summary>
	/// Reapplies the stored master volume after every scene load.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		AudioListener.volume = Globe.masterVolume;
	}
	
	void Start ()
	{
		menuGui = 1;
		
		AudioListener.volume = Globe.masterVolume;
	}

	/// <summary>
	/// Toggles between hidden and the main menu. Any other state, such as 3 or 4, goes to hidden.
	/// It also resets the selection and ends the first-time labels.
	/// </summary>
	void CloseMenu ()
	{
		if (menuGui == -1) {
			menuGui = 1;
		} else {
			menuGui = -1;
		}
		toggleMenuNum = 0;
		firstTime = false;
	}

	/// <summary>
	/// Hides the menu only after waitTime seconds, then resets the selection.
	/// </summary>
	IEnumerator OffMenuGui(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		menuGui = -1;
		toggleMenuNum = 0;
	}

	void Update () 
	{
		//get out of game
		if (Input.GetKeyDown(KeyCode.Escape) && menuGui != 2 && !Application.loadedLevelName.Contains("theEnd") && !Application.loadedLevelName.Contains("twitter")) {
			CloseMenu();
		}
		
		// The theEnd scene raises the floor except while the edition picker is open, since the
		// picker's rows start at 0.
		if (Application.loadedLevelName.Contains("theEnd") && menuGui != 3) {
			minimum = 2;
		} else {
			minimum = 0;
		}
		
		// Navigation runs in every visible state, including 2 and 4, which have no selectable
		// rows.
		if (menuGui > -1) {
			int theNum = 0;
			//it's axisraw to get an instant snapping. forcing it to be an int is hugely necessary
			if ((int)Input.GetAxisRaw("UpAndDown") != Globe.upAndDown) {
				theNum = (int)Input.GetAxisRaw("UpAndDown");
				Globe.upAndDown = theNum;
			}
			if (Input.GetButtonDown("UpAndDown")) {
				theNum = (int)Input.GetAxisRaw("UpAndDown");
			}
			// Arrow and W/S presses are assigned last, so they override any axis step made in the
			// same frame.
			if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
					theNum = -1;
			}
			if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
					theNum = 1;
			}
			// The selection wraps around. With minimum 0 and maximum 4, going up from 0 gives -1,
			// which becomes 4, and going down from 4 gives 5, which becomes 0. In the picker the
			// maximum is the edition count, and that extra index is the Back row.
			if (theNum != 0) {
				toggleMenuNum += theNum;
				int maximum = 4;
				if (menuGui == 3) {
					maximum = Globe.editionObjects.Count;
				}
				if (toggleMenuNum < minimum) {
					toggleMenuNum = maximum;
				}
				if (toggleMenuNum > maximum) {
					toggleMenuNum = minimum;
				}
			}
		}
		 
		if (menuGui == 1) {
			if (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) {
				// The checks run in sequence. Row 2 resets the index to 0 before rows 3 and 4 are
				// tested, so only one action fires per press.
				if (toggleMenuNum == 0) {
					toggleMenuNum = 0;
					StartCoroutine(OffMenuGui(0.1f));
				}
				if (toggleMenuNum == 1) {
					// Row 1 is drawn with the windowed/fullscreen label. It passes 0 to
					// LoadAnswers.SetTheScreen and then hides the menu as row 0 does.
					LoadAnswers.SetTheScreen(0);
					StartCoroutine(OffMenuGui(0.1f));
				}
				if (toggleMenuNum == 2) {
					toggleMenuNum = 0;
					// Opens the edition picker with the first edition highlighted.
					menuGui = 3;
				}
				if (toggleMenuNum == 3) {
					Globe.RestartTheGame();
				}
				if (toggleMenuNum == 4) {
					Application.Quit();
				}
			}
		} else if (menuGui == 2) {
			if (Input.GetKeyDown(KeyCode.Q)) {
				Application.Quit();
			}
		} else if (menuGui == 3) {
			if (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) {
				menuGui = 1;
				// Index Count is the Back row, so confirming it only returns to the main menu.
				if (toggleMenuNum != Globe.editionObjects.Count) {
					//below...because if it were the same...you'd accidentally restart the game
					if (Globe.editionActive != Globe.editionObjects[toggleMenuNum].number) {
						Globe.editionActive = Globe.editionObjects[toggleMenuNum].number;
						Globe.editionTitle = Globe.editionObjects[toggleMenuNum].name;
						Globe.editionFigureMax = Globe.editionObjects[toggleMenuNum].figureRandomMax;
						Globe.editionStatementMax = Globe.editionObjects[toggleMenuNum].statementRandomMax;
						Globe.RestartTheGame();
					}
				}
				// After a choice the highlight goes to row 0, or to row 2 in theEnd, where rows 0
				// and 1 are hidden.
				toggleMenuNum = 0;
				if (Application.loadedLevelName.Contains("theEnd")) {
					toggleMenuNum = 2;
				}
			}
		} else if (menuGui == 4) {
			// Any key, or an analog push beyond 0.2, dismisses the warning. Otherwise the game
			// restarts once the idle counter passes 2520.
			if (Input.anyKeyDown || Mathf.Abs(Input.GetAxisRaw ("HorizontalAnalog")) > 0.2f) {
				menuGui = -1;
			}
			if (showCount > (secondsUntilMessage*60+secondsUntilRestart*60)) {
				menuGui = -1;
				showCount = 0;
				Globe.RestartTheGame();
			}
		}
		
		// Idle time is not counted in the movie, twitter and theEnd scenes, or in cards while
		// Globe.cycle is 0.
		bool bIncrement = true;
		if (Application.loadedLevelName.Contains("cards")) {
			if (Globe.cycle == 0) {
				bIncrement = false;
			}
		}
		
		if (Application.loadedLevelName.Contains("movie")) {
			bIncrement = false;
		}
		
		if (Application.loadedLevelName.Contains("twitter")) {
			bIncrement = false;
		}
		
		if (Application.loadedLevelName.Contains("theEnd")) {
			bIncrement = false;
		}
		
		if (bIncrement) {
			// Scales by frame time. At 30 fps each frame adds about 2 units, and at 60 fps about
			// 1.
			showCount+=Time.deltaTime*60;
		}
		
		// Any input clears the counter. That includes the frame that dismisses the warning, so it
		// cannot come straight back.
		if (Input.anyKeyDown || Mathf.Abs(Input.GetAxisRaw ("HorizontalAnalog")) > 0.2f) {
			showCount = 0;
		} 
		// This is re-checked every frame, so state 4 persists until input or a restart clears
		// showCount.
		if (showCount > (secondsUntilMessage*60) && Globe.showVersion) {
			menuGui = 4;
		}
	}
	
	void OnGUI()
	{
	    if (menuGui == 1) {
			float theAlpha = 1.0f;
			GUI.BeginGroup (new Rect (0,0, Screen.width, Screen.height));
				GUI.color = new Color (1, 1, 1, theAlpha);
				GUI.Box (new Rect (0,0,Screen.width, Screen.height), string.Empty, menuBackData);
				// In theEnd the remaining three rows move up by 5% of screen height to fill the
				// gap left by the hidden rows.
				float theMod = 0;
				// The font scales with width using integer division. For example, 1920/44 gives
				// 43.
				menuData.fontSize = Screen.width/44;
				float awayFromSide = 0.25f;
				GUI.color = new Color (1, 1, 1, 1);
				if (!Application.loadedLevelName.Contains("theEnd")) {
					if (toggleMenuNum == 0) {
						GUI.color = new Color (1, 0.3f, 0.3f, 1);
					}
					string theResume = "Resume";
					if (firstTime) {
						theResume = "Start Game";
					}
					GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.1f,Screen.width*0.5f,Screen.height*0.5f),theResume,menuData);
					GUI.color = new Color (1, 1, 1, 1);
					if (toggleMenuNum == 1) {
						GUI.color = new Color (1, 0.3f, 0.3f, 1);
					}
					string fullWindow = "Make Windowed";
					if (!Screen.fullScreen) {
						fullWindow = "Make Fullscreen";
					}
					string firstTimeText = "";
					if (firstTime) {
						firstTimeText = " (and Start Game)";
					}
					GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.15f,Screen.width*0.5f,Screen.height*0.5f),fullWindow+firstTimeText,menuData);
					GUI.color = new Color (1, 1, 1, 1);
				} else {
					theMod = Screen.height*0.05f;
				}
				if (toggleMenuNum == 2) {
					GUI.color = new Color (1, 0.3f, 0.3f, 1);
				}
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.2f-theMod,Screen.width*0.5f,Screen.height*0.5f-theMod),"Load Alternate Edition",menuData);
				GUI.color = new Color (1, 1, 1, 1);
				if (toggleMenuNum == 3) {
					GUI.color = new Color (1, 0.3f, 0.3f, 1);
				}
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.25f-theMod,Screen.width*0.5f,Screen.height*0.5f-theMod),"Restart",menuData);
				GUI.color = new Color (1, 1, 1, 1);
				if (toggleMenuNum == 4) {
					GUI.color = new Color (1, 0.3f, 0.3f, 1);
				}
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.3f-theMod,Screen.width*0.5f,Screen.height*0.5f-theMod),"Quit",menuData);
			GUI.EndGroup();
		
		} else if (menuGui == 2) {
			GUI.BeginGroup (new Rect (0,0, Screen.width, Screen.height));
				GUI.color = new Color (1, 1, 1, 0.7f);
				GUI.Box (new Rect (0,0,Screen.width, Screen.height), string.Empty, menuBackData);
				menuData.fontSize = Screen.width/44;
				float awayFromSide = 0.25f;
				GUI.color = new Color (1, 0.3f, 0.3f, 1);
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.15f,Screen.width*0.5f,Screen.height*0.5f),"We need the internet. \nYou can try reconnecting now. \nOr you can press 'Q' to quit. \nOr you can check the local file, RRconfig.txt for options.",menuData);
				GUI.color = new Color (1, 1, 1, 1);
			GUI.EndGroup();
	    
		} else if (menuGui == 3) {
			menuEditionsData.fontSize = Screen.width/44;
			GUI.BeginGroup (new Rect (0,0, Screen.width, Screen.height));
				GUI.color = new Color (1, 1, 1, 1);
				GUI.Box (new Rect (0,0,Screen.width, Screen.height), string.Empty, menuBackData);
			GUI.EndGroup();
			// The group's top moves up by 2% of screen height per edition to keep the list roughly
			// centred. With 5 editions the top sits at 25% - 10% = 15%.
			GUI.BeginGroup (new Rect (0,Screen.height*0.25f - (Globe.editionObjects.Count*0.02f) * Screen.height, Screen.width, Screen.height));
				float awayFromSide = 0.25f;
				GUI.color = new Color (1, 1, 1, 1);
				string contentLabel = "Load a different edition? (will restart)";
				if (Globe.editionObjects.Count < 2) {
					contentLabel = "The main edition is the only one available right now.";
				}
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.05f,Screen.width*0.5f,Screen.height*0.5f),contentLabel,menuEditionsData);
				int theToggle = 0;
				// Each edition row sits 5% below the previous one, starting at 20%. theToggle ends
				// equal to Count, so the Back row lands right after the last edition and matches
				// index Count in Update.
				for (int i = 0; i < Globe.editionObjects.Count; i++) {
					string currentLabel = "";
					if (Globe.editionObjects[i].number == Globe.editionActive) {
						currentLabel = " (current)";
					}
					if (toggleMenuNum == i) {
						GUI.color = new Color (1, 0.3f, 0.3f, 1);
					}
					GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*(0.2f+(0.05f*i)),Screen.width*0.5f,Screen.height*0.5f),Globe.editionObjects[i].name+currentLabel,menuEditionsData);
					GUI.color = new Color (1, 1, 1, 1);
					theToggle++;
				}
				if (toggleMenuNum == Globe.editionObjects.Count) {
					GUI.color = new Color (1, 0.3f, 0.3f, 1);
				}
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*(0.2f+(0.05f*theToggle)),Screen.width*0.5f,Screen.height*0.5f)," -Back to Main Menu (no change)",menuEditionsData);
				// Shrinks the font for the footer. It is reset to width/44 at the start of the
				// next picker frame.
				menuEditionsData.fontSize = Screen.width/66;
				GUI.color = new Color (1, 1, 1, 0.7f);
				GUI.Label (new Rect(Screen.width*0.65f,Screen.height*0.7f,Screen.width*0.5f,Screen.height*0.5f),"Want to author your own? \n-contact the developer",menuEditionsData);
			GUI.EndGroup();
		} else if (menuGui == 4) {
			GUI.BeginGroup (new Rect (0,0, Screen.width, Screen.height));
				GUI.color = new Color (1, 1, 1, 0.7f);
				GUI.Box (new Rect (0,0,Screen.width, Screen.height), string.Empty, menuBackData);
				menuData.fontSize = Screen.width/44;
				float awayFromSide = 0.25f;
				GUI.color = new Color (1, 0.3f, 0.3f, 1);
				GUI.Label (new Rect(Screen.width*awayFromSide,Screen.height*0.15f,Screen.width*0.5f,Screen.height*0.5f),"This game will restart in a few seconds, \nif no one is playing. \nAny action will cancel this warning. \n(New players should start at the beginning.)",menuData);
				GUI.color = new Color (1, 1, 1, 1);
			GUI.EndGroup();
		}
	}
}
