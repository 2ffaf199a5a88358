/*
 * Shows the end-of-room answer text and moves between rooms as Globe.state changes. Start resets
 * the score and shown answer and, in "room" levels other than "room_A", finds the black overlay,
 * four borders and response text and makes them invisible, so it must run before HandleStates.
 * HandleStates acts on state 6 (fade borders, clear room stars and cards), 7 (build and wrap the
 * answer, then set 7.5 or 100) and 8 (load "cards"). Update waits for input in states 7.5 and
 * above 99, and OnGUI draws the fading frame and, in "room_A", the answer label.
 */
using UnityEngine;
using System.Collections;
	
public class GuiRoom : MonoBehaviour {
	
	public GUIStyle holdData;
	public GUIStyle starData;
	public GUIStyle answerData;
	public GUIStyle frame;

	float bigAlpha;
	/// <summary>
	/// Static, so it is shared by every instance and reset to zero each time a room starts.
	/// </summary>
	public static int score;
	
	GameObject guiBigBlack;
	GameObject guiResponse;
	GameObject guiTimer;
	GameObject[] guiBorders = new GameObject[4];
	/// <summary>
	/// Grows by about 60 per second of play and decides how soon a key press is accepted after a
	/// state change.
	/// </summary>
	private float keyCount;
	
	// Use this for initialization
	void Start () {
		
		score = 0;
		Globe.displayAnswer = string.Empty;
		bigAlpha = 0f;

		// The "room_A" test must come first, because "room_A" also contains "room"; "room_A"
		// levels use none of these scene objects.
		if (Application.loadedLevelName.Contains("room_A")) {

		}
		else if (Application.loadedLevelName.Contains("room")) {
		
			guiBigBlack = GameObject.Find ("guiBigBlack");
			guiBigBlack.transform.position = new Vector3(0.5f,0.5f,-40);
			guiBigBlack.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			guiBigBlack.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0.0f);

			guiBorders[0] = GameObject.Find ("guiBorderT");
			guiBorders[1] = GameObject.Find ("guiBorderB");
			guiBorders[2] = GameObject.Find ("guiBorderL");
			guiBorders[3] = GameObject.Find ("guiBorderR");
			
			for (int g=0; g<4; g++) {
				guiBorders[g].GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0.0f);
			}
			
			guiResponse = GameObject.Find ("guiResponse");
			guiResponse.GetComponent<GUIText>().text = string.Empty;
			// Font size scales with screen width; for example, 1760 pixels wide gives size 40.
			guiResponse.GetComponent<GUIText>().fontSize = (int) (Screen.width / 44f);

		}
	}

	public void HandleStates() {
		
		int state = (int)Globe.state;
		
		switch (state) {
				
		case 6: //Game Over

			if (Globe.encounterBorder) {
				for (int g=0; g<4; g++) {
					guiBorders[g].AddComponent<FadeUp>();
					guiBorders[g].GetComponent<FadeUp>().InitIt(0.01f,0,1, 0.0f,1.0f);
				}
			}

			Globe.roomStars.Clear();
			Globe.roomCards.Clear();
				
			break;
				
		case 7: //Room Finished

			string figureName = string.Empty;

			// Used unchanged when Manage.currentCategory is 0; otherwise it is rebuilt below with
			// a figure-name prefix and a lowered first letter.
			string editAnswer = Globe.displayAnswer.ToString();
			
			if (Application.loadedLevelName.Contains("room_A")) {

				// State 100 makes OnGUI fade in the frame and draw the answer, and makes Update
				// wait for a key before loading "cards".
				Globe.state = 100f;
				Globe.displayAnswer = CardHandle.TenseFix(Globe.displayAnswer);
				Globe.displayAnswer = AnswerForBlack (Globe.displayAnswer);
			}
			else if (Application.loadedLevelName.Contains("room")) {
				
				guiBigBlack.AddComponent<FadeUp>();
				guiBigBlack.GetComponent<FadeUp>().InitIt(0.01f,0,1, 0.0f,1.0f);
				
				if (Manage.currentCategory != 0) {
			
					// Copies the figure name up to its first space, ignoring the last three
					// characters; for example, "Ann Smith" (length 9) checks indices 0 to 5 and
					// yields "Ann".
					for (int g=0; g<(Manage.currentFigureName.Length-3); g++) {
						string letter = Manage.currentFigureName[g].ToString();
						if (letter == " ") {
							break;
						}
						else {
							figureName += letter;
						}
					}
					
					figureName += ", ";
					
					editAnswer = Globe.displayAnswer[0].ToString();
					
					// The first letter stays capital when the answer starts with "I ", or when the
					// figure name contains "Pussy".
					if (Globe.displayAnswer[0].ToString() == "I" && Globe.displayAnswer[1].ToString() == " ") {
						//Keep Capital
					}
					else if (!figureName.Contains("Pussy")) {
						//Lower to lower case
						editAnswer = Globe.displayAnswer[0].ToString().ToLower();
					}
					
					for (int g=1; g<Globe.displayAnswer.Length; g++) { 
						
						string letter = Globe.displayAnswer[g].ToString();
						
						editAnswer += letter;
					}
				}
				
				string answer = AnswerForBlack(editAnswer);
				
				// Tense is adjusted only for categories above 1.
				if (Manage.currentCategory > 1) {
					answer = CardHandle.TenseFix(answer);
				}
				
				// A "Pussy" figure gets no name prefix, and any name containing "Malco" is shown
				// as "Malcolm".
				if (figureName.Contains("Pussy")) {
					figureName = string.Empty;
				}
				if (figureName.Contains("Malco")) {
					figureName = "Malcolm";
				}
				
				answer = figureName + answer;
				
				guiResponse.GetComponent<GUIText>().text = answer;
				
				// State 7.5 makes Update accept a key press once keyCount passes 40.
				Globe.state = 7.5f;
			}
			
			break;
				
		case 8: //Frame Zoom Back - next room, please - get key press
			
			guiResponse.GetComponent<GUIText>().text = string.Empty;
			Application.LoadLevel("cards");
			
			break;
		}
	}
	
	/// <summary>
	/// Wraps answer text for display. Text before the first dash is wrapped, and the piece between
	/// the first and second dash is added on its own line with a leading "-".
	/// </summary>
	string AnswerForBlack(string editAnswer) {
		
		string retString = string.Empty;
		string enderString = string.Empty;
		
		if (editAnswer.Contains ("-")) {
			string[] results = editAnswer.Split ("-"[0]);
			editAnswer = results[0];
			enderString = "\n-" + results[1];
		}
		
		int count = 0;
		for (int g=0; g<editAnswer.Length; g++) { 
			
			string letter = editAnswer[g].ToString();	

			count++;
			
			// After 55 characters on a line, the next space becomes a line break, unless 7 or
			// fewer characters remain.
			if (count > 55) {
				if (letter == " ") {
					if (editAnswer.Length - g > 7) {
						letter = "\n";
						count = 0;
					}
				}
			}
			
			// A comma or period breaks the line if the line already holds more than 25 characters
			// and more than 10 characters follow it. A space straight after it is skipped so the
			// new line does not start with a blank.
			if (letter == "," || letter == ".") {
				if (editAnswer.Length - g > 10) {
					if (count > 25) {
						letter += "\n";
						if (editAnswer[g+1].ToString() == " ") g++;
						count = 0;
					}
				}
				
			}
			
			retString += letter;
		}
		
		return retString + enderString;
	}
	
	
	IEnumerator CallLoadLevel(float waitTime, string level, bool doDestroy) {
		
		yield return new WaitForSeconds(waitTime);
	}
	
	
	void OnGUI () {
		
		// Alpha rises by 0.01 per 60 fps frame, so the frame reaches full opacity in about 100
		// frames, roughly 1.7 seconds.
		if (Globe.state > 99f) {
			if (bigAlpha < 1.0f) {
				bigAlpha += 0.01f * Time.deltaTime * 60.0f;
			}
			GUI.BeginGroup(new Rect (0, 0, Screen.width, Screen.height));
			GUI.color = new Color (1.0f,1.0f,1.0f,bigAlpha);
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty, frame);
			GUI.EndGroup(); 
		}
		
		if (Application.loadedLevelName.Contains("room_A")) {

			GUI.BeginGroup(new Rect (0, 0, Screen.width, Screen.height));
			
			float sidePercent = 0.2f;
			float topPercent = 0.2f;
			// Top sits at 0.3 of the height (half of 0.2 plus 0.2), for example 324 on a
			// 1080-pixel screen. Left is 0.2 of the width, which leaves a label 0.6 of the width
			// wide.
			float top = ((Screen.height * topPercent) / 2f) + (Screen.height * topPercent);
			float left = Screen.width * sidePercent;
			float mySize = Screen.width - (Screen.width * sidePercent);
			
			if (Globe.state == 100f) {
				answerData.fontSize = (int) (Screen.width / 44f);
				GUI.Label(new Rect(left,top, Screen.width-(left * 2f),mySize),Globe.displayAnswer,answerData); //winText This is for the white text answer display
			}
				
			GUI.EndGroup(); 
		}
		
	}
	
	
	
	void Update () {

		if (Globe.state == 7.5) {

			keyCount += (Time.deltaTime * 60f);
			
			if (keyCount > 40f) {
				// Casting the axis to int truncates partial values to zero, so only a full tilt of
				// ±1 counts.
				if (Input.anyKeyDown || (Mathf.Abs((int) Input.GetAxisRaw("UpAndDown")) > 0) ||
				    (Mathf.Abs((int) Input.GetAxisRaw("Horizontal")) > 0)) {
					
					Globe.state = 8f;
					// Calls HandleStates on the GuiRoom attached to "guiClockHold", which then
					// runs state 8 and loads "cards".
					GameObject.Find ("guiClockHold").GetComponent<GuiRoom>().HandleStates();
				}
			}
			
		}

		if (Globe.state > 99f) {

			keyCount += (Time.deltaTime * 60f);

			if (Input.anyKeyDown || (Mathf.Abs((int) Input.GetAxisRaw("UpAndDown")) > 0) ||
			    (Mathf.Abs((int) Input.GetAxisRaw("Horizontal")) > 0)) {
				
				// Levels whose name contains "last" never leave on a key press here.
				if (!Application.loadedLevelName.Contains("last")) {
				
					if (keyCount > 70f) {
						// Setting keyCount to -1000 blocks repeated loads from key presses in the
						// frames before the level changes.
						keyCount = -1000f;
						Application.LoadLevel("cards");
					}
				}
			}
		}
	}
}
