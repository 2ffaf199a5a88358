/*
 * Plays the meeting with the figure at the goal as a state machine on the shared float
 * Globe.state. StartIt hides the goal mesh and builds the figure, its cloud, the finish line and
 * speech bubbles parked far off-screen. From category 3 up, it instead moves the goal away and
 * disables itself. When the player capsule enters the trigger in state 0, control is removed and
 * the state becomes 1. Update then zooms the camera, shows greeting, hint and question bubbles,
 * and opens the inventory as the state advances. This class reacts to states 1.6, 3, 3.6 and 5 but
 * never sets them itself.
 */
using UnityEngine;
using System.Collections;

public class Goal : MonoBehaviour 
{
	/// <summary>
	/// Its sign picks the side of the goal where the figure stands (times figureOffsetFactor) and
	/// mirrors the sprite and cloud through their x scale.
	/// </summary>
	public int figureOffset = -1;
    public float figureOffsetFactor = 5f;
	public int figureType;
	private float zoomSpeed = 0.1f;
	/// <summary>
	/// Overwritten in FigureInit with the camera size minus 5.5. For a size of 20 that gives 14.5,
	/// reached after 55 frames of 0.1 at 60 fps.
	/// </summary>
	private float zoomWall = 12.0f;
    private GameObject theCamera;
	private GameObject figure;
	private GameObject bubbleFigure;
	private GameObject bubbleFigureExtra;
	private GameObject bubbleFigureHi;
	private GameObject bubbleHi;
	/// <summary>
	/// Set when MentionPast supplies the hint, so that FigureAsks then uses "What about me?".
	/// </summary>
	private bool changeLastQuestion;
	private GameObject holdFog;
	private float countf;
    private float figureY;
    /// <summary>
    /// Stays 0 until PlayerInventoryOpen sets -0.001, which starts the sink in Update. Bobbing
    /// pauses while the value lies between 0 and -5.8.
    /// </summary>
    private float shiftFigureY;
    private GameObject wasd;
	private GameObject spacebar;
	private GameObject gamepad;

	public bool inCloud = true;
	public float cloudOffset = 4.0f;
	
	/// <summary>
	/// Horizontal offset of the figure's bubbles. A negative value places them to the left and
	/// turns them 180 degrees about y.
	/// </summary>
	private float figureBubbleX = 5.9f;
	private float figureBubbleY = 5.0f;

	void Start()
	{
		StartIt();
	}


	public void StartIt()
	{	
		GetComponent<MeshRenderer>().enabled = false;
	 	shiftFigureY = 0.0f;
		Globe.state = 0f;
		theCamera = GameObject.Find("Main_Camera");

		// Disabling the component stops Update, so categories from 3 up never run the encounter.
		if (Manage.currentCategory < 3) {
			FigureInit();
		}
        else {
			transform.Translate(10000f, 0f, 0f);
			enabled = false;
		}

		if (Globe.win1 == null) {
			Globe.win1 = (GameObject)GameObject.Instantiate(Resources.Load("winObject"));
		}

		// currentFigureSprite must parse as an integer. Category 0 and sprites above 252 move the
		// bubble left: screens narrower than 1.61 (for example 4:3 at 1.33) use -12, or -13.5 in
		// chapters 1 and 2, while 16:9 at 1.78 keeps -11.3.
		if (Manage.currentCategory == 0 || int.Parse(Manage.currentFigureSprite) > 252) {
			figureBubbleX = -11.3f;

			if ((float)Screen.width / Screen.height < 1.61f) {
				figureBubbleX = -12f;
				if (Globe.chapter == 1 || Globe.chapter == 2) {
					figureBubbleX = -13.5f;
				}
			}
		}

		// Each control hint gets a FadeDown set up with InitIt(1f, 0, 1, 0f). wasd is then pointed
		// at the hint matching Globe.keySet, so that Update fades the one actually shown.
		if (GameObject.Find("guiwasd") != null) {
			GameObject guiarrows = GameObject.Find("guiarrows");
			guiarrows.AddComponent<FadeDown>();
			guiarrows.GetComponent<FadeDown>().InitIt(1f, 0, 1, 0f);
			GameObject guiDpad = GameObject.Find("guiDpad");
			guiDpad.AddComponent<FadeDown>();
			guiDpad.GetComponent<FadeDown>().InitIt(1f, 0, 1, 0f);
			wasd = GameObject.Find("guiwasd");
			wasd.AddComponent<FadeDown>();
			wasd.GetComponent<FadeDown>().InitIt(1f, 0, 1, 0f);
			spacebar = GameObject.Find("guiwasdspacebar");
			spacebar.AddComponent<FadeDown>();
			spacebar.GetComponent<FadeDown>().InitIt(1f,0,1,0f);
			gamepad = GameObject.Find("guiGamePadSayThat");
			gamepad.AddComponent<FadeDown>();
			gamepad.GetComponent<FadeDown>().InitIt(1f,0,1,0f);

			if (Globe.keySet == "arrows") {
				wasd = guiarrows;
			}
			if (Globe.keySet == "dpad") {
				wasd = guiDpad;
			}
		}

		// Only the renderer is turned off, so the cube's box collider, added by CreatePrimitive,
		// stays active 7 units left of the goal.
		GameObject backTop = GameObject.CreatePrimitive(PrimitiveType.Cube);
		backTop.transform.position = transform.position;
		backTop.transform.Translate(-7f, 6f, 0f);
		backTop.transform.localScale = new Vector3(2f, 30f, 10f);
		backTop.GetComponent<MeshRenderer>().enabled = false;
	}


    void FigureInit()
    {
		zoomWall = theCamera.GetComponent<Camera>().orthographicSize - 5.5f;
		float shiftx = transform.position.x;
		float shifty = transform.position.y + 1f;
		float shiftz = transform.position.z;
		string prefix = "A";
        // A non-zero figureType selects the "figureZ" prefab, which is mirrored through a negative
        // x scale.
        if (figureType != 0) {
			prefix = "Z";
		}
        figure = (GameObject)GameObject.Instantiate(Resources.Load("figure" + prefix));
		tk2dAnimatedSprite anim = figure.GetComponent<tk2dAnimatedSprite>();

        if (int.Parse(Manage.currentFigureSprite) > 252) {
            figureOffsetFactor = 24f;
			figure.GetComponent<MeshRenderer>().enabled = false;
		}

        // With the defaults, the figure stands 5 units left of the goal (-1 × 5). Sprites above
        // 252 use a factor of 24 and are hidden.
        figure.transform.position = new Vector3(shiftx + figureOffset * figureOffsetFactor, shifty, shiftz);

        if (figureType != 0) {
			figure.transform.localScale = new Vector3(-7.5f, 7.5f, 4.5f);
		}

		figure.GetComponent<tk2dAnimatedSprite>().scale = new Vector3(figureOffset, 1f, 1f);
		GameObject cloud = (GameObject)GameObject.Instantiate(Resources.Load("cloud/cloud1"));

        // The cloud is parented before the figure is raised by cloudOffset, so the raise carries
        // the cloud with it. The x scale times figureOffset mirrors the cloud with the figure.
        if (inCloud) {
			cloud.transform.position = figure.transform.position;
			cloud.transform.parent = figure.transform;
			cloud.transform.localScale = new Vector3(0.8f * figureOffset, 0.8f, 1f);
            float cloudAdjust = -5.0f;
			cloud.transform.Translate(1f, cloudAdjust, 0.4f);
			figure.transform.Translate(0f, cloudOffset, 0f);

            if (int.Parse(Manage.currentFigureSprite) > 252) {
				cloud.GetComponent<MeshRenderer>().enabled = false;
			}
		}
			
		// Baseline height that Update adds the bob and sink offsets to.
		figureY = figure.transform.position[1];
		int figNum = int.Parse(Manage.currentFigureSprite);
		string add = string.Empty;
        if (figureType != 0) {
			add = "z";
		}

		// For example, sprite "12" with a non-zero figureType gives "figure12z". It plays only
		// outside category 0 and only if the clip exists.
		string animClip = "figure" + figNum + add;

        if (figNum == 105) { 
			cloud.transform.Translate(0f, 0.9f, 0f);
		}

        if (Manage.currentCategory != 0) {
            if (anim.GetClipByName(animClip) != null) {
				anim.Play(animClip);
			}
		}

		GameObject finish = (GameObject)GameObject.Instantiate(Resources.Load("finishLine"));
		finish.transform.position = transform.position;
		finish.transform.localScale = new Vector3(13f, 13f, 1f);
		finish.transform.Translate(-6f, -1.3f , -3f);
		finish.transform.parent = transform;

        // The greeting bubble exists only for category 0 or sprites above 252. Update starts
        // FigureSaysHi under the same test, so it never touches a missing bubble.
        if (Manage.currentCategory == 0 || int.Parse(Manage.currentFigureSprite) > 252) {
			bubbleFigureHi = (GameObject)GameObject.Instantiate(Resources.Load("bubbleOnlyZ"));
			bubbleFigureHi.transform.position = new Vector3(2000f, 0, 0);
			bubbleFigureHi.transform.localScale = new Vector3(bubbleFigureHi.transform.localScale[0] * CreateLevel.platformScale, bubbleFigureHi.transform.localScale[1] * CreateLevel.platformScale, bubbleFigureHi.transform.localScale[1] * CreateLevel.platformScale);
			bubbleFigureHi.GetComponent<Bubble>().owner = "figure";
			bubbleFigureHi.GetComponent<Bubble>().InitText(true, "Oh, hi.");
		}

		int chapterTemp = Manage.currentCategory;

        // The extra bubble is created after the first visit when the jump height reaches the
        // category's cap, or when the category is 0, 1 or 2. Its presence later makes state 3 hint
        // before asking.
        if (!Globe.firstTime) {
			float heightCap = Globe.heightCaps[chapterTemp];
			bool wantHintHeight = false;

			if (PlatformerControllerJumping.height >= heightCap) {
				wantHintHeight = true;
			}

            if (chapterTemp == 0) {
                wantHintHeight = true;
            }

            if (chapterTemp == 1) {
                wantHintHeight = true;
            }

            if (chapterTemp == 2) {
                wantHintHeight = true;
            }

            if (wantHintHeight) {
				bubbleFigureExtra = (GameObject)GameObject.Instantiate(Resources.Load("bubbleOnlyZ"));
				bubbleFigureExtra.transform.position = new Vector3(2000f, 0, 0);
				bubbleFigureExtra.transform.localScale = new Vector3(bubbleFigureExtra.transform.localScale[0] * CreateLevel.platformScale, bubbleFigureExtra.transform.localScale[1] * CreateLevel.platformScale, bubbleFigureExtra.transform.localScale[1] * CreateLevel.platformScale);
				bubbleFigureExtra.GetComponent<Bubble>().owner = "figure";
				bubbleFigureExtra.GetComponent<Bubble>().InitText(true, string.Empty);
			}
		}

		// The question bubble is always created. bubbleHi is the player's bubble and carries the
		// figure's name, with newlines removed only when the name is under 25 characters.
		bubbleFigure = (GameObject)GameObject.Instantiate(Resources.Load("bubbleOnlyZ"));
		bubbleFigure.transform.position = new Vector3(2000f, 0, 0);
		bubbleFigure.transform.localScale = new Vector3(bubbleFigure.transform.localScale[0] * CreateLevel.platformScale, bubbleFigure.transform.localScale[1] * CreateLevel.platformScale, bubbleFigure.transform.localScale[1] * CreateLevel.platformScale);
		bubbleFigure.GetComponent<Bubble>().owner = "figure"; 
		bubbleHi = (GameObject)GameObject.Instantiate(Resources.Load("bubbleOnly"));
		bubbleHi.transform.position = new Vector3(-1000f, 0, 0);
		bubbleHi.transform.localScale = new Vector3(bubbleHi.transform.localScale[0] * CreateLevel.platformScale, bubbleHi.transform.localScale[1] * CreateLevel.platformScale, bubbleHi.transform.localScale[1] * CreateLevel.platformScale);
		bubbleHi.GetComponent<Bubble>().owner = "player"; 
		string myWord = Manage.currentFigureName;
        if (myWord.Length < 25) {
			myWord = myWord.Replace("\n", string.Empty);
		}
		bubbleHi.GetComponent<Bubble>().InitText(false, myWord);
	}

	/// <summary>
	/// Turns the two characters to face each other. xDif is the player's anim x minus the figure's
	/// x. With the player at 10 and the figure at 15, xDif is -5, so figureLoc is 1: the player
	/// gets a positive x scale and the figure -1. A non-zero figureType forces figureLoc to 1.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
        if (Globe.state == 0f) {
            if (other.name == "capsule_controller") {
				other.GetComponent<PlatformerController>().canControl = false;
				GameObject anim = GameObject.Find("anim");
				float xDif = anim.transform.position[0] - figure.transform.position[0];
				int figureLoc = -1;

                if (xDif < 0) {
					figureLoc = 1;
				}

                if (figureType != 0) {
					figureLoc = 1;
				}

				anim.transform.localScale = new Vector3(Mathf.Abs(anim.transform.localScale[0]) * figureLoc, anim.transform.localScale[1], anim.transform.localScale[2]);
				figure.GetComponent<tk2dAnimatedSprite>().scale = new Vector3(-figureLoc, 1f, 1f);

				Globe.state = 1f;
				GameObject.Find("guiClockHold").GetComponent<GuiRoom>().HandleStates();
				LoadAnswers.PublicOneSoundVolume(0.02f, -0.005f, 0.00f, Globe.windSound, false);
			}
		}
	}
	
	void Update()
	{
		// countf grows 12 per second, so cos(countf*0.1) bobs the figure ±1 unit with a period of
		// about 5.2 s. Both the bob and the clock pause while the figure is sinking.
		if (shiftFigureY >= 0f || shiftFigureY < -5.8f) {
			countf += 0.2f * Time.deltaTime * 60.0f;		
		}
		
		if (figure) {
			figure.transform.position = new Vector3(figure.transform.position[0], figureY + shiftFigureY + Mathf.Cos(countf * 0.1f), figure.transform.position[2]);
		}

		// Once the zoom reaches zoomWall, the state changes at once, so the platform move and
		// TallyToggleChoices run a single time. Category 0 and sprites above 252 go to 1.5 and
		// show the greeting first; the rest go straight to the player's name at 2.
		if (Globe.state == 1f) {
            if (theCamera.GetComponent<Camera>().orthographicSize > zoomWall) { //time to zoom in
				theCamera.GetComponent<Camera>().orthographicSize -= zoomSpeed * Time.deltaTime * 60.0f;
			}
            else { 	//figure says hi, then player says name	
                if (Manage.currentCategory == 0 || int.Parse(Manage.currentFigureSprite) > 252) {
					StartCoroutine(FigureSaysHi(0.3f));
					Globe.state = 1.5f;
				}
                else {
					StartCoroutine(PlayerSaysName(0.3f));
					Globe.state = 2f;
				}
	
				if (Application.loadedLevelName.Contains("room_2")) {
					GameObject.Find("platform8z").transform.Translate(-9999f, 0f, 0f);
				}

				GameObject manager = GameObject.Find("manager_level");
				manager.GetComponent<LoadAnswers>().TallyToggleChoices(0.5f, false);
			}
		}
		
		if (Globe.state == 1.6f) {
			StartCoroutine(PlayerSaysName(0.1f));
			Globe.state = 2f;
		}
             
		// A hint bubble means hinting first; FigureHintsBeforeAsks sets 3.5 so it runs once.
		if (Globe.state == 3f) {
            if (bubbleFigureExtra == null) {
				FigureAsks();
			}
            else {
				FigureHintsBeforeAsks();
			}
		}

        if (Globe.state == 3.6f) {
            FigureAsks();
		}

		if (Globe.state == 5f) {
			PlayerInventoryOpen();
		}

        // All input below is ignored while MenuGui.menuGui is 0 or more.
        if (MenuGui.menuGui < 0) {
            // Cheat that places the capsule 9.5 units from the goal on the side away from the
            // figure.
            if (Input.GetKeyDown(KeyCode.J) && Globe.cheatKeysOn) {
				GameObject cube = GameObject.Find("capsule_controller");
				cube.transform.position = transform.position + new Vector3(-9.5f * figureOffset, 5, 0);
			}
	
			// Before state 7, a confirm press picks the toggled card. The space and gamepad hints
			// start fading only while their alpha is above 0.2.
			if (Globe.state < 7f) {
				if (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) {
                    if (CardHandle.togglePick != null) {
						CardHandle.togglePick.GetComponent<CardHandle>().PlatformLevelCardChosen();

                        if (spacebar != null && spacebar.GetComponent<GUITexture>().color.a > 0.2) {
							spacebar.AddComponent<FadeDown>();
							spacebar.GetComponent<FadeDown>().InitIt(0.04f, 0, 1, 0.5f);
						}

                        if (gamepad != null && gamepad.GetComponent<GUITexture>().color.a > 0.2) {
							gamepad.AddComponent<FadeDown>();
							gamepad.GetComponent<FadeDown>().InitIt(0.1f, 0, 1, 0.5f);
						}
					}
				}
			}

            // The movement hint starts its fade only while it is fully visible, so repeated
            // presses don't restart the fade.
            if (wasd != null && wasd.GetComponent<GUITexture>().color.a > 0.99f) {
				if (Input.GetKeyDown(KeyCode.UpArrow) 
				|| Input.GetKeyDown(KeyCode.DownArrow) 
				|| Input.GetKeyDown(KeyCode.W) 
				|| Input.GetKeyDown(KeyCode.S) 
				|| Input.GetButtonDown("UpAndDown")) {

					wasd.AddComponent<FadeDown>();
					wasd.GetComponent<FadeDown>().InitIt(0.03f, 0, 1, 0.5f);
				}
			}			
		}

		// Sinks 1.5 units per second from -0.001 until it passes -5.8, about 3.9 s.
		if (shiftFigureY < 0f && shiftFigureY > -5.8f) {
			shiftFigureY -= Time.deltaTime * 1.5f;
		}
	}

	/// <summary>
	/// Parented to the figure after positioning so the bubble bobs and sinks with it.
	/// </summary>
	IEnumerator FigureSaysHi(float waitTime)
    {
		yield return new WaitForSeconds(waitTime);
		bubbleFigureHi.transform.position = figure.transform.position;
		bubbleFigureHi.transform.Translate(figureBubbleX, FindFigureBubbleY(), -2);
        if (figureBubbleX < 0) {
			bubbleFigureHi.transform.Rotate(0, 180, 0);
		}
		bubbleFigureHi.transform.parent = figure.transform;
	}

	/// <summary>
	/// Places the name bubble at (4.3, 6.8) from the player's anim and parks any greeting bubble at
	/// x 10000.
	/// </summary>
	IEnumerator PlayerSaysName(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		bubbleHi.transform.position = GameObject.Find("anim").transform.position;
		bubbleHi.transform.Translate(4.3f, 6.8f, -3);

        if (bubbleFigureHi != null) {
			bubbleFigureHi.transform.position = new Vector3(10000f, 0, 0);
		}
	}
		
	/// <summary>
	/// When the jump height is within 0.05 of the chapter cap and this chapter has not yet shown
	/// it, the stairway hint is shown once. Otherwise hintCount 1 to 6 picks a line, category 0
	/// overrides 1 and 2, and a count outside 1 to 6 leaves the text empty.
	/// </summary>
	void FigureHintsBeforeAsks()
	{
		Globe.state = 3.5f;
		bubbleHi.transform.position = new Vector3(10000f, 0, 0);
		int hintCountTemp = Globe.hintCount;
		int chapterTemp = Manage.currentCategory;

		string saystr = string.Empty;

        if (PlatformerControllerJumping.height >= Globe.heightCaps[Globe.chapter] - 0.05f
        && !Globe.stairHintOnce[Globe.chapter]) {
			Globe.stairHintOnce[Globe.chapter] = true;
			string title = "Practice";

			if (Globe.chapter == 1) {
				title = "Run-Through";
			}

			if (Globe.chapter == 2) {
				title = "Rendition";
			}

			if (Globe.chapter == 3) {
				title = "the last";
			}

			saystr = "In the stairway, \nyou can go ahead and \njump to the " + title + " door. \nBut anyway...";
		
		}
        else {
			if (hintCountTemp == 3) {
				saystr = "You can see that \nI'm taking a break \nfrom everything.\nBut anyway...";
                if (chapterTemp == 2) {
					saystr = "You can see that \nI'm taking a very long break \nfrom everything.\nBut anyway...";
                }
			}
			
            if (hintCountTemp == 1) {
				saystr = "Since no one is listening,\ntell me...";
            }

			if (hintCountTemp == 2) {
				saystr = "Since it won't\nchange anything, \ntell me...";
			}
			
            if (hintCountTemp == 4) {
				saystr = "Since it's just\nyou and me...";
			}
			
            if (hintCountTemp == 5) {
				saystr = "We will not meet\nagain so...";
			}

            if (hintCountTemp == 6) {
				saystr = "I am curious...";
			}
			
            if (chapterTemp == 0) {
                if (hintCountTemp == 1) {
					saystr = "It's true.\nThere are no\njump buttons.";
				}
					
                if (hintCountTemp == 2) {
					saystr = "Falling may look like death,\nbut it is progress.";
				}
			}

			bool encount = false;
            // Past encounters replace the hint in category 2 when the list is non-empty and the
            // cycle is not a multiple of 3, or in category 1 when the level range begins above 2.
            if (chapterTemp == 2 && Globe.encounterList.Length > 0 && Globe.cycle % 3 != 0) {
				encount = true;
			}

            if (chapterTemp == 1 && Manage.levelRangeBegin[Manage.currentCategory] > 2) {
				encount = true;
			}

            if (encount) {
				saystr = MentionPast(chapterTemp);
				changeLastQuestion = true;
			}

			// Only this branch advances the count, wrapping from 7 back to 1.
			Globe.hintCount++;

            if (Globe.hintCount > 6) {
				Globe.hintCount = 1;
			}
		}

		bubbleFigureExtra.GetComponent<Bubble>().InitText(true, saystr);
		bubbleFigureExtra.transform.position = figure.transform.position;
		bubbleFigureExtra.transform.Translate(figureBubbleX, FindFigureBubbleY(), -2);

        if (figureBubbleX < 0) {
			bubbleFigureExtra.transform.Rotate(0, 180, 0);
		}

		bubbleFigureExtra.transform.parent = figure.transform;
	}

	/// <summary>
	/// Picks the entry five before encounterCount, or a random index below encounterCount when
	/// fewer exist. For example, myNum 8 with myFeeling 1 gives "very mean". A null entry keeps
	/// "Like they say...".
	/// </summary>
	string MentionPast(int myChapter)
	{
		string retStr = "Like they say...";
		int goBack = (Globe.encounterCount - 5);
		EncounterObject myEnc;

        if (goBack >= 0) {
			myEnc = Globe.encounterList[goBack];
		}else{
			myEnc = Globe.encounterList[UnityEngine.Random.Range(0, Globe.encounterCount)];
		}

        if (myEnc != null) {
			string intro = "Earlier, you said\nsomething ";
			string very = string.Empty;
            if (myEnc.myNum > 6 && myEnc.myFeeling != 2) {
				very = "very ";
			}

			string feeling = "nice";
            if (myEnc.myFeeling == 1) {
				feeling = "mean";
			}

            if (myEnc.myFeeling == 2) {
				feeling = "wise";
			}
			string to = " to\n";

			string figureName = myEnc.myFigure.Replace("\n", string.Empty);
			string period = ".";
			retStr = intro + very + feeling + to + figureName + period;
		}
		
		return retStr;
	}

	/// <summary>
	/// A coin flip picks the question, which changeLastQuestion overrides. It hides the player and
	/// hint bubbles and sets state 4.
	/// </summary>
	void FigureAsks()
	{
		string myWord = "What's on\nyour mind?";

        if (UnityEngine.Random.Range(0, 2) > 0) {
			myWord = "What do you\nthink now?";
		}

        if (changeLastQuestion) {
			myWord = "What about me?";
		}

		bubbleFigure.GetComponent<Bubble>().InitText(true, myWord);
		bubbleHi.transform.position = new Vector3(10000f, 0, 0);

        if (bubbleFigureExtra != null) {
			bubbleFigureExtra.transform.position = new Vector3(10000f, 0, 0);
		}

		bubbleFigure.transform.position = figure.transform.position;
		bubbleFigure.transform.Translate(figureBubbleX, FindFigureBubbleY(), -3);

        if (figureBubbleX < 0) {
			bubbleFigure.transform.Rotate(0, 180, 0);
		}

		bubbleFigure.transform.parent = figure.transform;
		Globe.state = 4f;	
	}

	float FindFigureBubbleY()
	{
		// The sprite's half-height times 12, except for names containing "Rand", which use a fixed
		// 7.2; sprites above 252 subtract 5.
		float bubbleY = figure.GetComponent<tk2dAnimatedSprite>().GetBounds().extents.y * 12;

		if (Manage.currentFigureName.Contains("Rand")) {
			bubbleY = 7.2f;
		}

        if (int.Parse(Manage.currentFigureSprite) > 252) {
			bubbleY -= 5f;
		}

		return bubbleY;
	}
	/// <summary>
	/// Detaches the question bubble before moving it so it does not follow the sinking figure. The
	/// inventory sits beside the player, slightly higher when slot 2 is filled. Slots 3 to 5 go to
	/// wisdom_spot0 to 2, one unit nearer in z.
	/// </summary>
	void PlayerInventoryOpen()
	{
		bubbleFigure.transform.parent = null;
		bubbleFigure.transform.Translate(10000f, 0, 0);
		CardHandle.InventoryVisible(true);
		CardHandle.inventorySprite.transform.position = GameObject.Find("anim").transform.position;

        float shiftx = 4.3f;
        float shifty = 6.8f;

        if (CardHandle.inventory[2] != null) {
			shiftx = 4.15f;
			shifty = 7.113f;
		}

        CardHandle.inventorySprite.transform.Translate(shiftx, shifty, -3);

        if (CardHandle.inventory[3] != null) {
			CardHandle.inventory[3].transform.position = GameObject.Find("wisdom_spot0").transform.position;
			CardHandle.inventory[3].transform.Translate(0, 0, -1);
		}

        if (CardHandle.inventory[4] != null) {
			CardHandle.inventory[4].transform.position = GameObject.Find("wisdom_spot1").transform.position;
			CardHandle.inventory[4].transform.Translate(0, 0, -1);
		}

		if (CardHandle.inventory[5] != null) {
			CardHandle.inventory[5].transform.position = GameObject.Find("wisdom_spot2").transform.position;
			CardHandle.inventory[5].transform.Translate(0, 0, -1);
		}
	
        for (int i = 0; i < 6; i++) {
            if (CardHandle.inventory[i] != null) { //remove borders
				CardHandle.inventory[i].GetComponent<CardHandle>().myBorder.GetComponent<MeshRenderer>().enabled = false;
			}
		}

		// Starts the sink that Update carries out.
		shiftFigureY = -0.001f;
		Globe.state = 6f;
		GameObject.Find("guiClockHold").GetComponent<GuiRoom>().HandleStates();
	}

	void blackOut()
	{
		GameObject holdCam = GameObject.FindWithTag("MainCamera");
		// Moves the main camera along x by 100000000 units.
		holdCam.transform.Translate(100000000f, 0, 0);
	}

	/// <summary>
	/// Loads stairway1 after the given delay.
	/// </summary>
	IEnumerator LoadIt(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel("stairway1");
	}
}
