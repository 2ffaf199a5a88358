/*
 * Sets up and drives the card-choosing scenes. On the first entry it seeds global state, starts
 * audio and loads figure, statement and feeling lists, either through a query object or from
 * bundled text resources. On later entries it rebuilds the persistent cards and inventory in the
 * new scene. Cards live in the static CardHandle arrays (theCards, inventory, readyFeeling,
 * wisdomSpots, feelSpots), so the methods here share and rewrite that state rather than fields of
 * their own. The usual flow is that LayOut creates cards, ScootWisdom and SlideCardChoices move
 * them after delays, and TallyToggleChoicesActual rebuilds the ordered list that Update,
 * ChooseToggle, FindByDirection and ChooseStairwayToggle use for keyboard and gamepad selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public class LoadAnswers : MonoBehaviour {

	
	public TextAsset GameAsset;
	private string urlAnswers = "http://content.example/xmlAnswers.xml";
	private WWW www;
	
	/// <summary>
	/// When false, Start does nothing, and the component only serves Update and its public methods.
	/// </summary>
	public bool DoStart = true;
	/// <summary>
	/// Row is the group (0, 1, 2, labelled Love, Hate and Wisdom in LayOut) and column is the
	/// entry, so each group holds at most 199 entries. Being static, the data outlives any scene
	/// load.
	/// </summary>
	public static string[,] answers_hold = new string[3,199];
	/// <summary>
	/// Same shape as answers_hold. For each row j, LayOut reads statementID, statementText and
	/// feelingType from columns 0 to feelingCount[j]-1, so those must be filled before cards are
	/// dealt.
	/// </summary>
	public static StatementObject[,] statement_hold = new StatementObject[3,199];

	public static string urlFigures = "http://content.example/xmlFigures.xml";

	public static int internetReady = 0;
	
	/// <summary>
	/// Captured only once per run, on the very first Start, from Screen.fullScreen.
	/// </summary>
	public static bool fullScreenTheyStartedFull = false;
	
	private bool fakeRedirect;
	
	private GameObject continueSprite;
	
	/// <summary>
	/// 0 means idle and 1 means Update is raising the inventory bubble's alpha. It becomes 2 once
	/// alpha reaches 1.5. The stairway selection paths set it back to 1.
	/// </summary>
	private int stairFadeUp;
	
	void Start () {


		
		if (DoStart) {
				
			// Globe.firstTime separates one-time loading from the re-entry path, which lays out
			// cards that already exist.
			if (Globe.firstTime) {
				Globe.UpdateTextReport("before " + DateTime.UtcNow.ToString());
				
				// An empty culture name gives the invariant culture, so number and date formatting
				// on this thread no longer depend on the player's locale.
				Thread.CurrentThread.CurrentCulture = new CultureInfo(String.Empty);
				
				
				Globe.UpdateTextReport("after " + DateTime.UtcNow.ToString());
				
				Globe.InitStaticVarsCardGlobe();
				CardHandle.InitStaticVarsCardHandle();


				string rendition = "musicTutorialRendition";
				
				// The music object is instantiated only when the slot is empty, so returning here
				// does not stack a second copy.
				if (Globe.music[0] == null) {
					Globe.music[0] = (GameObject) Instantiate(Resources.Load(rendition + "1"));

				}
				if (Globe.musicOn) {
					Globe.music[0].GetComponent<AudioSource>().Play();
				}

				if (Globe.rainSound == null) {
					
					Globe.rainSound = (GameObject) Instantiate(Resources.Load("rainObject"));
				}
				// The rain starts playing but silent. Any audible level has to come from a later
				// change to its volume.
				Globe.rainSound.GetComponent<AudioSource>().Play();
				Globe.rainSound.GetComponent<AudioSource>().volume = 0f;
				
				
				Globe.firstTime = false;
				Screen.showCursor = true;
				print ("online state: " + Manage.online);
				GameObject ques = (GameObject) Instantiate(Resources.Load("QueryGameObject"));
				// Manage.online picks one of three loaders. The first two call into the query
				// object. Any other value reads text assets bundled under Resources/offline.
				if (Manage.online == "amazon") {
					ques.GetComponent<QueryFigure_Statement>().PublicGrabFigureStart();
					ques.GetComponent<QueryFigure_Statement>().PublicGrabStatementStart();
				} else if (Manage.online == "minimal") {
					ques.GetComponent<QueryMinimal>().PublicMinimalFigureStart();
					ques.GetComponent<QueryMinimal>().PublicMinimalStatementStart();
					ques.GetComponent<QueryMinimal>().PublicMinimalFeelingsStart();
				} else {
					
					 // Random.Range with ints excludes its upper bound, hence the +1, giving 1 to
					 // editionFigureMax inclusive.
					 int x = UnityEngine.Random.Range(1,Globe.editionFigureMax+1);
				Debug.Log ("max " + Globe.editionFigureMax + " name " + Globe.editionTitle + " num " + Globe.editionActive);
					string snumb = x.ToString();
					// Zero-pads to two digits. For example, x = 7 becomes "07", and with
					// editionActive 2 the resource is "offline/figure207". A file must exist for
					// every number in the range, because the result is dereferenced without a
					// check.
					if (x < 10) {
						snumb = "0" + snumb;
					}
					string resource = "offline/figure" + Globe.editionActive + snumb;


					print ("local figure: " + resource);
					
					TextAsset theAsset = (TextAsset)Resources.Load(resource);
					
					print ("local asset: " + theAsset.text);
					ques.GetComponent<QueryFigure_Statement>().MakeFigureList(theAsset.text);
					
					



					int xx = UnityEngine.Random.Range(1,Globe.editionStatementMax+1);
					string sssnumb = xx.ToString();
					if (xx < 10) {
						sssnumb = "0"+sssnumb;
					}
					// The statement file always comes from edition 1, whatever editionActive is.
					// Only the two-digit number varies.
					string resource2 = "offline/statement1" + sssnumb;
					TextAsset theAsset2 = (TextAsset)Resources.Load(resource2);
					
					ques.GetComponent<QueryFigure_Statement>().MakeStatementList(theAsset2.text);

					// Feelings always load file 01 of the active edition.
					string resource3 = "offline/feelings" + Globe.editionActive + "01";
					TextAsset theAsset3 = (TextAsset)Resources.Load(resource3);
					
					ques.GetComponent<QueryFigure_Statement>().MakeFeelingsList(theAsset3.text);
				}
				
				// Globe.totalFirstTime guards setup that happens once per run, not once per visit
				// to this scene.
				if (Globe.totalFirstTime) {
				
					fullScreenTheyStartedFull = Screen.fullScreen;
					GameObject obj = (GameObject) Instantiate(Resources.Load("MenuObject"));
					DontDestroyOnLoad(obj);
				
					// Requires a "card_first_0" object in the opening scene. The position is
					// stored before LayOut later destroys that placeholder.
					Globe.cardFirstPosition	= GameObject.Find("card_first_0").transform.position;
					
				
					Globe.totalFirstTime = false;
					// The connection checker is created only in the first online mode and persists
					// across scene loads.
					if (Manage.online == "amazon") {
					 	GameObject net = (GameObject) Instantiate(Resources.Load("InternetConnectCheck"));
					 	DontDestroyOnLoad(net);
					 
					 	net.GetComponent<InternetConnectCheck>().StartInternetConnectCheck();
					}
				
				}
				
				
				
				
			} else {
				// Re-entry path: existing cards persisted, so the scene's placeholder cards are
				// removed, and the kept cards are positioned and animated instead.
				GameObject.Find("CameraForName").GetComponent<Camera>().depth = -100;
				// Only card_first_0 is tested, but all three placeholders, 0 to 2, are destroyed.
				if (GameObject.Find("card_first_0") != null) {
					for (int accc=0;accc<3;accc++) {
						DestroyObject(GameObject.Find("card_first_" + accc));
					}
				}
				
				// The wisdom card is flagged with deleteCue 2 here, before the delayed ScootWisdom
				// runs, because that coroutine is what drops the flagged card.
				CheckToPushFullWisdomInventoryDown();
				
				PositionCards(0,0f);
				
				LayOutExistingInventory(0,1.0f,false);
				float timeGo = 0.7f;
				float timeGoSlide = 1.5f;

				// During the first three cycles both animations start later, at 1.2 s and 3 s
				// instead of 0.7 s and 1.5 s.
				if (Globe.cycle < 4) {
					timeGo = 1.2f;
					timeGoSlide = 3f;
				}
				
				StartCoroutine(callScootWisdom(timeGo));
				
				StartCoroutine(SlideCardChoices(timeGoSlide));

				// The continue button appears at once after cycle 3, or whenever key hints are
				// off.
				if ((Globe.cycle > 3 || Globe.keyHint == false)) {
					GameObject.Find("continueButton").GetComponent<ContinueButton>().ChangeState(true,0f,false);
				}
				
			}
		
			float alpha = 0.15f + Globe.chapter * 0.2f;
			
			// Indexed by Globe.chapter, so the chapter must be 0 to 3. For example, chapter 1
			// gives a background alpha of 0.30.
			float[] flevels = new float[4];
			
			flevels[0] = 0.9f;
			flevels[1] = 0.30f;
			flevels[2] = 0.3f;
			flevels[3] = 0.9f;
			
			GameObject.Find("colorback").GetComponent<tk2dSprite>().color = new Color(1,1,1,flevels[Globe.chapter]);
			
			Screen.showCursor = false;
			
			continueSprite = GameObject.Find("continueButton");

			stairFadeUp = 0;
			
			// Relies on the menu object that the first Start instantiated. "(Clone)" is the name
			// Instantiate gives a copy.
			GameObject.Find("MenuObject(Clone)").GetComponent<MenuGui>().minimum = 0;

			
		}
		
		
	}
	
	/// <summary>
	/// The wisdom count sizes both theCards' second dimension and wisdomSpots. LayOut writes
	/// theCards[j, jj] and wisdomSpots[jj] for jj below feelingCount[j], so each group's count must
	/// not exceed feelingCount[2].
	/// </summary>
	public void CreateCardVariables() {
		CardHandle.theCards = new GameObject[3,Globe.feelingCount[2]];
		CardHandle.wisdomSpots = new Vector3[Globe.feelingCount[2]];
		CardHandle.feelSpots = new Vector3[3];	
	}
	
	/// <summary>
	/// forceWhat 0 toggles the current mode, 1 forces fullscreen, 2 forces windowed, and any other
	/// value leaves isF false and so goes windowed. Fullscreen keeps the desktop resolution.
	/// Windowed picks a 16:10 size.
	/// </summary>
	public static void SetTheScreen(int forceWhat) {
		bool isF = false;
	

				int aratio0 = Screen.currentResolution.width;
				int aratio1 = Screen.currentResolution.height;
				
					
					float ofax = ((float) (Screen.currentResolution.width)) / ((float) Screen.currentResolution.height);
			
			
			if (forceWhat == 0) {
				isF = !Screen.fullScreen;
			} else if (forceWhat == 1) {
				isF = true;
			} else if (forceWhat == 2) {
				isF = false;
			}
	
			int theH = Screen.currentResolution.height;
			
			// The thresholds run in descending order and each one is inclusive, so the last match
			// wins. A 1050-high desktop keeps 1600x1000. A desktop exactly 900 high passes both
			// the 1000 and 900 tests and ends at 1280x800, so the window stays shorter than the
			// screen.
			if (isF == false) {
					aratio0 = 1600;
					aratio1 = 1000;
					
					if (theH <= 1000) {
						aratio0 = 1440;
						aratio1 = 900;
					}
					if (theH <= 900) {
						aratio0 = 1280;
						aratio1 = 800;
					}
					if (theH <= 800) {
						aratio0 = 1152;
						aratio1 = 720;
					}
					if (theH <= 720) {
						aratio0 = 1024;
						aratio1 = 640;
					}
					
					if (theH <= 640) {
						aratio0 = 960;
						aratio1 = 600;
					}
				
			}  

			Screen.SetResolution(aratio0,aratio1,isF);
			
			
	}
	
	/// <summary>
	/// Schedules the wisdom shuffle-down after one second and shows the continue button with a zero
	/// delay argument.
	/// </summary>
	public void CameraCardReady() {
		
		StartCoroutine(callScootWisdom(1f));
	
		float faster = 0;
		
			GameObject.Find("continueButton").GetComponent<ContinueButton>().ChangeState(true,faster,false);


		
		
	}
	
	/// <summary>
	/// Deals after a 0.3 s pause by running LayOut from a coroutine.
	/// </summary>
	public void DealCards() {
		
		StartCoroutine(CallLayOut(0.3f));
	
	}

	/// <summary>
	/// Visits each index once, cycling doIt from 0 to n-1, and swaps it with a uniformly random
	/// index. This touches only answers_hold row 2, not statement_hold, which LayOut reads. With a
	/// count of 0 the loop does nothing.
	/// </summary>
	private void ShuffleWisdom() {
	
		int doIt = 0;
		
		for(int j=0; j < Globe.feelingCount[2]; j++) {
			int keepI = doIt;
			int newI = UnityEngine.Random.Range(0,Globe.feelingCount[2]);
			
			string temp = answers_hold[2,keepI];
			answers_hold[2,keepI] = answers_hold[2,newI];
			answers_hold[2,newI] = temp;
			
			doIt++;
			if (doIt > Globe.feelingCount[2]-1) {
				doIt = 0;
			}
 		}
	}
	
	IEnumerator CallLayOut(float waitTime) {
	    yield return new WaitForSeconds(waitTime);
	    LayOut();
	}
	
	/// <summary>
	/// For each group, replaces placeholder "card_first_j" with feelingCount[j] persistent cards
	/// built from statement_hold. It registers each card in CardHandle.theCards, then positions
	/// them all and creates the inventory bubble.
	/// </summary>
	public void LayOut() {
		
		
		
		
		for (int j=0;j<3;j++) {
			// The placeholder must exist. Its transform is still readable after Destroy below,
			// because Unity removes objects only at the end of the frame.
			GameObject aThingToDie = GameObject.Find("card_first_" + j);
			Transform trans = aThingToDie.transform;
			Vector3 startPoint = trans.position;
			
	
			Destroy(aThingToDie);

			float startX = startPoint[0];
			float startY = startPoint[1];
			float startZ = startPoint[2];
			
			float startXOffset = 0.1f;
		
			// Base tint per group: group 0 starts at (1, 0.9, 0.9), group 1 at (0.9, 0.9, 1), and
			// group 2 at white.
			float flipTheTransRed = 1.0f;
			float flipTheTransGreen = 1.0f;
			float flipTheTransBlue = 1.0f;

			if (j == 0) {
				flipTheTransGreen = 0.9f;
				flipTheTransBlue = 0.9f;
			} 
			
			if (j == 1) {
				flipTheTransRed = 0.9f;
				flipTheTransBlue = 1.0f;
				flipTheTransGreen = 0.9f;
			} 
			

			
	
			string[] classWord = new string[3];
			classWord[0] = "Love";
			classWord[1] = "Hate";
			classWord[2] = "Wisdom";
			
			string classChar = "A";
			int jj = 0;
			

			Color colorNet = new Color(0.96f,0.745f,0.61176f,1.0f); //orange
			if (j == 1) {
				colorNet = new Color(0.8706f,0.8706f,0.7294f,1.0f);
			}
			
			if (j == 2) {
				colorNet = new Color(1f,1f,1f,1f);
			}
			
			for (jj=0;jj<Globe.feelingCount[j];jj++) {
				// classChar is always "A", so every card in all three groups comes from the same
				// prefab. Only text and tint differ.
				GameObject theCard = (GameObject) Instantiate(Resources.Load("card" + classChar));
				 
				theCard.GetComponent<CardHandle>().myText = classWord[j];

				theCard.GetComponent<CardHandle>().statementID = statement_hold[j,jj].statementID;
				theCard.GetComponent<CardHandle>().myAnswer = statement_hold[j,jj].statementText;
				theCard.GetComponent<CardHandle>().myFeeling = statement_hold[j,jj].feelingType;
				theCard.GetComponent<CardHandle>().myFeelingWord = classWord[j];
				theCard.GetComponent<CardHandle>().myNum = jj;
				theCard.GetComponent<CardHandle>().myPos = new Vector3(startX,startY,startZ);
				theCard.GetComponent<CardHandle>().myRot = trans.rotation;
				theCard.GetComponent<CardHandle>().myScale = theCard.transform.localScale;
				theCard.GetComponent<tk2dSprite>().color = new Color(flipTheTransRed,flipTheTransGreen,flipTheTransBlue,1f);
				
				// Every group writes the same indices, so once all three rows have run,
				// wisdomSpots holds group 2's positions.
				CardHandle.wisdomSpots[jj] = new Vector3(startX,startY,startZ);
				CardHandle.theCards[j,jj] = theCard;
				
				theCard.GetComponent<CardHandle>().StartMe();
				
				// Keeping cards across scene loads lets the re-entry path in Start find them again
				// through theCards and inventory.
				DontDestroyOnLoad(theCard);
				
				// Each successive card darkens slightly. In group 0, the third card has green and
				// blue at 0.9 - 2 × 0.02 = 0.86. Group 2 keeps its colour and instead stacks each
				// card 0.06 higher and 0.1 further along z.
				if (j == 0) {
					flipTheTransBlue -= 0.02f;
					flipTheTransGreen -= 0.02f;
				} else if (j == 1) {
					flipTheTransBlue -= 0.015f;
					flipTheTransRed -= 0.03f;
					flipTheTransGreen -= 0.03f;	
				} else {
					startY += 0.06f;
					startZ += startXOffset;
				}
				
	
			}
			
		
			
		}
		
		PositionCards(0,0f);
		
		CreateInventoryBubble();
		
		
		
	}
	
	/// <summary>
	/// Asks every existing card to reposition through LoadIt. The wisdom row (group 2) always gets
	/// a feel offset of 0.
	/// </summary>
	public void PositionCards(int offset, float feelOffset) {
		for (int j=0;j<3;j++)
		{	
			float FOusing = feelOffset;
			if (j == 2) {
				FOusing = 0;
			}
			for (int jj=0;jj<Globe.feelingCount[j];jj++)
			{
				
				if (CardHandle.theCards[j,jj] != null) {
					CardHandle.theCards[j,jj].GetComponent<CardHandle>().LoadIt(offset,FOusing);
				}
			}	
			
			
		}	
		// A nonzero feel offset also pushes "Strength Text" far off screen rather than destroying
		// it.
		if (feelOffset != 0) {
			GameObject.Find("Strength Text").transform.Translate(-9999,-99999,0);	
			
		}
	}
	
	/// <summary>
	/// Instantiates a new inventory bubble and stores it in CardHandle.inventorySprite, replacing
	/// any earlier reference. Placement depends on the scene: fixed offset in "cards", parented and
	/// faded in "stairway1", left at the origin in "intertitleA", and scaled then moved off screen
	/// and hidden elsewhere.
	/// </summary>
	public static void CreateInventoryBubble() {
		CardHandle.inventorySprite = (GameObject) Instantiate(Resources.Load("inventoryAll"));
		
		CardHandle.inventorySprite.transform.position = new Vector3(0,0,0);
		if (Application.loadedLevelName == "cards") {
			CardHandle.inventorySprite.transform.Translate(2.15f,1.9f,-2f);
		} else if (Application.loadedLevelName == "stairway1") {
			
			GameObject graParenter = GameObject.Find("playerInventoryNode");
			float scalar = CreateLevel.hallwayScale;
			
			CardHandle.inventorySprite.transform.localScale = new Vector3(CardHandle.inventorySprite.transform.localScale[0]*scalar,CardHandle.inventorySprite.transform.localScale[1]*scalar,CardHandle.inventorySprite.transform.localScale[1]*scalar);
		
			CardHandle.inventorySprite.transform.position = graParenter.transform.position;
			CardHandle.inventorySprite.transform.parent = graParenter.transform;
			float XX = 6.6f;
			float YY = 10.3f;
			// When inventory slot 2 is occupied, the bubble sits slightly higher and further left
			// (6.5, 10.744 instead of 6.6, 10.3).
			if (CardHandle.inventory[2] != null) {
				XX = 6.5f;
				YY = 10.744f;
			}
				
			CardHandle.inventorySprite.transform.Translate(XX,YY,-6f);
			float temp2 = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.r;
			float temp3 = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.g;
			float temp4 = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.b;
			// On the stairway the bubble starts at alpha 0.2. Update's stairFadeUp step raises it
			// once selection begins.
			CardHandle.inventorySprite.GetComponent<tk2dSprite>().color = new Color(temp2,temp3,temp4,0.2f);
				
		} else if (Application.loadedLevelName == "intertitleA") {
			
		} else {
			float scalar = CreateLevel.platformScale;
			
			CardHandle.inventorySprite.transform.localScale = new Vector3(CardHandle.inventorySprite.transform.localScale[0]*scalar,CardHandle.inventorySprite.transform.localScale[1]*scalar,CardHandle.inventorySprite.transform.localScale[1]*scalar);
			
			CardHandle.inventorySprite.transform.Translate(-100000,0,0);
			CardHandle.InventoryVisible(false);
		}
		
		// The scene must contain "bubblePresentText", because its text mesh is read straight away.
		CardHandle.bubbleResponse = GameObject.Find("bubblePresentText");
		CardHandle.bubbleResponseText = CardHandle.bubbleResponse.GetComponent<tk2dTextMesh>();
		
		// After the first run, the six spot positions come from the scene's wisdom_spot0-2 and
		// feel_spot0-2 objects, which must all exist. This replaces the first three wisdomSpots
		// that LayOut wrote.
		if (Globe.totalFirstTime == false) {
			CardHandle.wisdomSpots[0] = GameObject.Find("wisdom_spot0").transform.position;
			CardHandle.wisdomSpots[1] = GameObject.Find("wisdom_spot1").transform.position;
			CardHandle.wisdomSpots[2] = GameObject.Find("wisdom_spot2").transform.position;
			CardHandle.feelSpots[0] = GameObject.Find("feel_spot0").transform.position;
			CardHandle.feelSpots[1] = GameObject.Find("feel_spot1").transform.position;
			CardHandle.feelSpots[2] = GameObject.Find("feel_spot2").transform.position;
		}
	}
	
	/// <summary>
	/// Creates the bubble, then snaps each held inventory card (slots 0-2) onto its feel_spot and
	/// the first three wisdom cards onto wisdom_spot0-2. Each card is parented to its spot, its
	/// border is hidden and its alpha is forced. Nothing is moved on the run's first pass.
	/// </summary>
	public static void LayOutExistingInventory(int offset, float theScale, bool isSpecialWorld) {
		
		CreateInventoryBubble();
		
		if (Globe.totalFirstTime == false) {
			for (int j=0;j<3;j++)
			{
				if (CardHandle.inventory[j] != null) {
					CardHandle.inventory[j].transform.localScale = new Vector3(theScale,theScale,theScale);
					CardHandle.inventory[j].transform.position = GameObject.Find("feel_spot" + j).transform.position;
					// Moves the card 1 unit along z relative to its spot. The border is disabled
					// and alpha is forced to 1, or to 0.2 on stairway1.
					CardHandle.inventory[j].transform.Translate(0,0,-1);
					
					CardHandle.inventory[j].transform.parent = GameObject.Find("feel_spot" + j).transform;
					
					CardHandle.inventory[j].GetComponent<CardHandle>().myBorder.GetComponent<MeshRenderer>().enabled = false;
					
					float temp2 = CardHandle.inventory[j].GetComponent<tk2dSprite>().color.r;
						float temp3 = CardHandle.inventory[j].GetComponent<tk2dSprite>().color.g;
						float temp4 = CardHandle.inventory[j].GetComponent<tk2dSprite>().color.b;
						CardHandle.inventory[j].GetComponent<tk2dSprite>().color = new Color(temp2,temp3,temp4,1);
						
						if (Application.loadedLevelName == "stairway1") {
							CardHandle.inventory[j].GetComponent<tk2dSprite>().color = new Color(temp2,temp3,temp4,0.2f);
						}
						
				}
				
			}
					
					
					
					
			// ii counts spots filled and xx scans theCards row 2. The loop stops only after three
			// non-null wisdom cards are found, so at least three must exist within the row's
			// length.
			int ii = 0;
			int xx = 0;
					
					
			while (ii < 3) {
				if (CardHandle.theCards[2,xx] != null) {
					CardHandle.theCards[2,xx].transform.localScale = new Vector3(theScale,theScale,theScale);
					CardHandle.theCards[2,xx].transform.position = GameObject.Find("wisdom_spot" + ii).transform.position;
					CardHandle.theCards[2,xx].transform.Translate(0,0,-1);
					
					CardHandle.theCards[2,xx].transform.parent = GameObject.Find("wisdom_spot" + ii).transform;
					
					CardHandle.theCards[2,xx].GetComponent<CardHandle>().myBorder.GetComponent<MeshRenderer>().enabled = false;
					
					CardHandle.theCards[2,xx].GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
					
					ii++;
					// A card flagged deleteCue 1 still uses up its spot (ii was already
					// incremented), so that spot is left empty. It is moved far away first because
					// Destroy takes effect only at the end of the frame.
					if (CardHandle.theCards[2,xx].GetComponent<CardHandle>().deleteCue == 1) {
						CardHandle.theCards[2,xx].transform.position = new Vector3(10000,0,0);
						DestroyObject(CardHandle.theCards[2,xx]);
						CardHandle.theCards[2,xx] = null;
					}
				}
				xx++;
			}
			
			
		
		}
		
	}
	

	IEnumerator callScootWisdom(float waitTime) {
	    yield return new WaitForSeconds(waitTime);
	    ScootWisdom();
	}
	
	
	/// <summary>
	/// First drops at most one card flagged deleteCue 2 by 3 units and removes it from theCards. It
	/// then packs the remaining wisdom cards in order onto wisdomSpots. The first three also become
	/// inventory slots 3-5. Finally it rebuilds the selection list at once.
	/// </summary>
	private void ScootWisdom() {
	



			for (int jj=0;jj<Globe.feelingCount[2];jj++)
			{
				if (CardHandle.theCards[2,jj] != null) {
					if (CardHandle.theCards[2,jj].GetComponent<CardHandle>().deleteCue == 2) {
						Vector3 newPos = new Vector3(CardHandle.theCards[2,jj].transform.position[0],CardHandle.theCards[2,jj].transform.position[1]-3f,CardHandle.theCards[2,jj].transform.position[2]);
						CardHandle.theCards[2,jj].AddComponent<Scoot>();
						CardHandle.theCards[2,jj].GetComponent<Scoot>().InitIt(newPos,true,true,false,0,0.002f,0.1f);
						CardHandle.theCards[2,jj] = null;
						break;
					}
				}
			}
			// j counts survivors, not array indices. With cards at indices 1, 3 and 4, they go to
			// spots 0, 1 and 2 and to inventory 3, 4 and 5.
			int j = 0;
			for (int jj=0;jj<Globe.feelingCount[2];jj++)
			{
				if (CardHandle.theCards[2,jj] != null) {
					CardHandle.theCards[2,jj].AddComponent<Scoot>();
					Vector3 newPos = CardHandle.wisdomSpots[j];
					
					// Only the first three survivors join the inventory, set 0.5 closer along z.
					// Any further cards go to wisdomSpots[j] unchanged.
					if (j < 3) {
						CardHandle.theCards[2,jj].GetComponent<CardHandle>().myInventoryNum = j+3;
						
						CardHandle.inventory[j+3] = CardHandle.theCards[2,jj];
						newPos = CardHandle.wisdomSpots[j] + new Vector3(0,0,-0.5f);
					}
					
					CardHandle.theCards[2,jj].GetComponent<Scoot>().InitIt(newPos,true,false,false,0,0.002f,0.1f);
					j++;
				}
			}
			
			
			TallyToggleChoices(0,false);
		
		
	}
	
	/// <summary>
	/// Runs only while choseWisdomInPlatformer is false. It flags the first non-null wisdom card
	/// with deleteCue 2 and then sets the flag, so a later Start does not flag another.
	/// </summary>
	void CheckToPushFullWisdomInventoryDown() {
			if (CardHandle.choseWisdomInPlatformer == false) {
					
					for (int jj=0;jj<Globe.feelingCount[2];jj++)
					{
			
						GameObject wisdomCheck = CardHandle.theCards[2,jj];
						if (wisdomCheck != null) {
							wisdomCheck.GetComponent<CardHandle>().deleteCue = 2;
							break;
						}
					}
					
					CardHandle.choseWisdomInPlatformer = true;
					
				
			}
	}
	
	/// <summary>
	/// Loads the named level after waitTime seconds.
	/// </summary>
	IEnumerator CallNewLevel(float waitTime, string aLevel) {
	    yield return new WaitForSeconds(waitTime);
	    Application.LoadLevel(aLevel);
	}
	
	
	   
	
	/// <summary>
	/// After the delay, slides each non-null ready card to a slot under "card_ready_spot". If none
	/// exist, it clears the choice state and shows the continue button. Otherwise it starts the
	/// bar's swallow animation.
	/// </summary>
	IEnumerator SlideCardChoices(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		
		int numDo = 0;
		for (int k=0;k<CardHandle.readyFeeling.Count;k++) {
			if (CardHandle.readyFeeling[k] != null) {
				
				
				GameObject cardReadySpot = GameObject.Find("card_ready_spot");
				// With four or fewer cards, slot k sits k × 0.90004 below the spot. Because k
				// counts null entries too, a null leaves a gap.
				Vector3 spot = cardReadySpot.transform.position - new Vector3(0,k*0.90004f,0);
				// With more than four cards, each card takes the spot's current position, and the
				// spot object itself then moves down by 2.85 / (count - 1). For 6 cards the step
				// is 0.57, so five steps span exactly 2.85. The spot object stays moved
				// afterwards.
				if (CardHandle.readyFeeling.Count > 4) {
					spot = cardReadySpot.transform.position;
					float pushDown = 2.85f;
					pushDown = 2.85f / (CardHandle.readyFeeling.Count - 1);
					cardReadySpot.transform.Translate(0,-pushDown,0);
				}
				// DestroyImmediate removes the old Scoot at once. Otherwise the deferred Destroy
				// would leave two Scoots this frame, and GetComponent below could return the old
				// one.
				if (CardHandle.readyFeeling[k].GetComponent<Scoot>() != null) {
					DestroyImmediate(CardHandle.readyFeeling[k].GetComponent<Scoot>());
				}
				CardHandle.readyFeeling[k].AddComponent<Scoot>();
				CardHandle.readyFeeling[k].GetComponent<Scoot>().InitIt(spot,true,false,false,-0.1f,0.01f,0.03f,5.0f);
				numDo++;
			}	
		}
		
		if (numDo == 0) {
					CardHandle.PublicCleanChildren();
					
					CardHandle.NoAChoice();
						
					GameObject.Find("continueButton").GetComponent<ContinueButton>().ChangeState(true,0,false);

		} else {
			GameObject.Find("we_bar").GetComponent<WeBarCards>().StartSwallow();
		}
		
		
		
			
		
	}
	
	/// <summary>
	/// A time of exactly 0 rebuilds synchronously. Any other value defers the rebuild through a
	/// coroutine.
	/// </summary>
	public void TallyToggleChoices(float time, bool discard) {
		if (time == 0) {
			TallyToggleChoicesActual(discard);
		} else {
			StartCoroutine(TallyToggleChoicesDelay(time,discard));
		}
	}
	
	IEnumerator TallyToggleChoicesDelay(float waitTime, bool discard) {
		yield return new WaitForSeconds(waitTime);
		TallyToggleChoicesActual(discard);
		
	}
	
	
	
	/// <summary>
	/// Resets all selection state: the list, columns, index 0, column 2 and no pick. With discard
	/// true the list is left empty, so selection input does nothing until the next rebuild.
	/// </summary>
	public void TallyToggleChoicesActual(bool discard) {
		CardHandle.toggleChoices.Clear();

		for (int j = 0; j < 3; j++) {
			CardHandle.toggleColumns[j] = null;
		}
		
		CardHandle.toggleNum = 0;
		
		CardHandle.toggleNumColumn = 2;
		
		CardHandle.togglePick = null;
		
			if (discard == false) {
			
				List<GameObject> ready = new List<GameObject>();
				List<GameObject> invLove = new List<GameObject>();
				List<GameObject> invHate = new List<GameObject>();
				
				// Ready cards are added only in scenes whose name contains "cards". Elsewhere the
				// list starts with inventory.
				if (Application.loadedLevelName.Contains("cards")) {
					for (int i=0;i<CardHandle.readyFeeling.Count;i++) {
						if (CardHandle.readyFeeling[i] != null) {
							ready.Add(CardHandle.readyFeeling[i]);		
						}
					}
				}
				
				ready = ready.OrderByDescending(x => x.transform.position.y)
								    .ToList();
				
				for (int i=0;i<3;i++) if (CardHandle.inventory[i] != null) invLove.Add(CardHandle.inventory[i]);
				invLove = invLove.OrderByDescending(x => x.transform.position.y) 
								     .ToList();
				
				for (int i=3;i<6;i++) if (CardHandle.inventory[i] != null) invHate.Add(CardHandle.inventory[i]);
				invHate = invHate.OrderByDescending(x => x.transform.position.y) 
								     .ToList();
				
				bool isPlatform = true;
				if (Application.loadedLevelName.Contains("stairway")) {
					isPlatform = false;
				}
				if (Globe.oneAxisInventory) {
					isPlatform = false;
				}
				
				// The list order is ready cards, then slots 0-2, then slots 3-5, each sorted from
				// top to bottom by y. ChooseStairwayToggle steps through this order by index.
				foreach (GameObject af in ready) CardHandle.toggleChoices.Add(af);
				foreach (GameObject af in invLove) CardHandle.toggleChoices.Add(af);
				foreach (GameObject af in invHate) CardHandle.toggleChoices.Add(af);
			}


	}
	
	/// <summary>
	/// Handles selection input in the card, stairway, room (only in state 6), A1 and last scenes,
	/// and only while menuGui is negative. It then runs the stairway bubble fade and the cheat
	/// keys, which need cheatKeysOn.
	/// </summary>
	private void Update() {
		bool triggerToggle = false;
		if (Application.loadedLevelName.Contains("cards") || Application.loadedLevelName.Contains("stairway")) {
			triggerToggle = true;
		}
		
		if (Globe.state == 6 && Application.loadedLevelName.Contains("room")) {
			
			triggerToggle = true;
		}
		if (Application.loadedLevelName.Contains("A1") || Application.loadedLevelName.Contains("last")) {
			triggerToggle = true;
		}	
		
		if (triggerToggle && MenuGui.menuGui < 0) {
			int newUpDown = 0;
			// The stick fires only when its truncated value changes from the value stored in
			// Globe.upAndDown, so holding it gives one step. Releasing it stores 0 without
			// producing a move.
			if ((int) (Input.GetAxisRaw("UpAndDown")) != Globe.upAndDown) {
				newUpDown = (int) (Input.GetAxisRaw("UpAndDown"));
				Globe.upAndDown = newUpDown;
			}
			
			bool pushed = false;
			
			// Keys override the axis: up/W gives -1 and down/S gives 1. pushed records that a key,
			// not the stick, caused the move.
			if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
				newUpDown = -1;
				pushed = true;
			}
			if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
				newUpDown = 1;
				pushed = true;
			}
			
			int newLeftRight = 0;
			// The horizontal axis is read only when there is no vertical input, so vertical input
			// wins on a diagonal.
			if (newUpDown == 0) {
			
				string leftRightAxis = "LeftAndRight";
				// Windows players read a separate horizontal axis name.
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
					leftRightAxis = "LeftAndRightPCdPad";
				}
				
				if ((int) (Input.GetAxisRaw(leftRightAxis)) != Globe.leftAndRight) {
					newLeftRight = (int) (Input.GetAxisRaw(leftRightAxis));
					Globe.leftAndRight = newLeftRight;
				}
			
				if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
					newLeftRight = -1;
					pushed = true;
				}
				if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
					newLeftRight = 1;
					pushed = true;
				}
			}
			
			// Only key presses use the stairway's cyclic list. Stick input on a stairway falls
			// through to the spatial ChooseToggle in the else branch.
			if (Application.loadedLevelName.Contains("stairway") && pushed) {
								
				// While a new card waits at discard, left or right on the stairway acts as a down
				// step. Otherwise horizontal keys do nothing there.
				if (CardHandle.newCardAtDiscard != null) {
					if (newLeftRight != 0) {
						newUpDown = 1;
					}
				}
			
				if (newUpDown != 0) {
					ChooseStairwayToggle(newUpDown);
				}
			} else {
				
				if (newUpDown != 0 || newLeftRight != 0) {
					ChooseToggle(newUpDown, newLeftRight);
				}
			}
		}
		
		if (stairFadeUp == 1) {
			
			float currAlpha = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.a;
			if (currAlpha < 1.5) {
				// The step is scaled by deltaTime × 60, so it is 0.02 per frame at 60 fps. From
				// 0.2 it reaches 1.5 after 65 such frames, about 1.1 s.
				currAlpha += 0.02f * Time.deltaTime * 60.0f;
				InventoryBubbleAlpha(currAlpha);
			} else {
				stairFadeUp = 2;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.I) && Globe.cheatKeysOn) {
				if (Application.loadedLevelName.Contains("room") || Application.loadedLevelName.Contains("stair")) {
					CardHandle.PublicBoostJump(false);
				}
			}	
			
			if (Input.GetKeyDown(KeyCode.O) && Globe.cheatKeysOn) {
				if (Application.loadedLevelName.Contains("room") || Application.loadedLevelName.Contains("stair")) {
					for (int k=0; k < 10; k++) {
						CardHandle.PublicBoostJump(true);
					}
				}
			}
			
			
			// 1 and 2 shrink and grow the main camera's orthographic size by one unit.
			if (Input.GetKeyDown(KeyCode.Alpha1) && Globe.cheatKeysOn) {
				GameObject.Find("Main_Camera").GetComponent<Camera>().orthographicSize--;
			}	
			
			if (Input.GetKeyDown(KeyCode.Alpha2) && Globe.cheatKeysOn) {
				GameObject.Find("Main_Camera").GetComponent<Camera>().orthographicSize++;
			}	

			
			if (Input.GetKeyDown(KeyCode.Alpha5) && Globe.cheatKeysOn) {
					
				// SendMessage with default options logs an error if no component on Main_Camera
				// has FlipActive.
				GameObject.Find("Main_Camera").SendMessage("FlipActive",false);
				
			}
			
			
			if (Input.GetKeyDown(KeyCode.Alpha6) && Globe.cheatKeysOn) {

				GameObject.Find("Main_Camera").SendMessage("FlipActive",true);

			}
			

		
	}
	
	
	
	/// <summary>
	/// Moves the highlight: it un-hovers the old pick, asks FindByDirection for the next one and
	/// hovers it. In card scenes it then updates the continue prompt to match the pick.
	/// </summary>
	private void ChooseToggle(int upDown, int leftRight) {
		if (CardHandle.toggleChoices.Count > 0) {
			if (CardHandle.togglePick != null) {
				CardHandle.togglePick.GetComponent<CardHandle>().MouseIsExit();
			}
			
			
			GameObject lastPick = FindByDirection(upDown, leftRight);
			CardHandle.togglePick = lastPick;
			
			 
			
			if (CardHandle.togglePick != null) {
				CardHandle.togglePick.GetComponent<CardHandle>().MouseIsOver();
			}
			
			if (Application.loadedLevelName.Contains("cards")) {
				if (CardHandle.togglePick != null) {
					// Prompt choice, in order: no ready cards left and the pick's discard is -1000
					// gives "Done reading". Any other discard value gives "Discard". aChoice 2
					// gives "Keep". Otherwise the prompt is blank.
					if (CardHandle.readyFeeling.Count == 0 && CardHandle.togglePick.GetComponent<CardHandle>().discard == -1000) {
						string tempH = "Done reading. Move on.";
						if (Globe.keySet == "dpad") {
							tempH = "Done reading " 
								+ "\nMove on";
						}
						continueSprite.GetComponent<ContinueButton>().ChangeSpaceText(tempH);	
					} else if (CardHandle.togglePick.GetComponent<CardHandle>().discard != -1000) {
						continueSprite.GetComponent<ContinueButton>().ChangeSpaceText("Discard that one.");	
					} else if (CardHandle.togglePick.GetComponent<CardHandle>().aChoice == 2) {
						continueSprite.GetComponent<ContinueButton>().ChangeSpaceText("Keep that one.");
					} else {
						continueSprite.GetComponent<ContinueButton>().ChangeSpaceText("");	
					}
				}	
			}
			
			if (Application.loadedLevelName.Contains("stairway")) {
				stairFadeUp = 1;
			}
			
			if (Application.loadedLevelName.Contains("room") && GameObject.Find("guiwasdspacebar") != null) {
				GameObject gui = GameObject.Find("guiwasdspacebar");
				if (Globe.keySet == "dpad") {
					gui = GameObject.Find("guiGamePadSayThat");
				}
				
				// In early cycles (below 3) with hints on, fades in the keyboard or gamepad hint,
				// but only if it is nearly invisible (alpha at most 0.01).
				if (gui.GetComponent<GUITexture>().color.a <= 0.01 && Globe.cycle < 3 && Globe.keyHint) {
					gui.AddComponent<FadeUp>();
					gui.GetComponent<FadeUp>().InitIt(0.03f,0,1,0.5f,1.0f);
				}
			}
		}
		
	}
	
	/// <summary>
	/// With no current pick, chooses the card nearest a probe point offset from the bubble in the
	/// pressed direction. With a pick, chooses the nearest card lying beyond a margin in that
	/// direction. It returns the old pick if no card qualifies.
	/// </summary>
	private GameObject FindByDirection(int upDown, int leftRight) {
			//either nothing is picked yet, or we are picking the closest
			GameObject chosenObject = CardHandle.togglePick;
		
			if (chosenObject == null) {
		
				// A temporary object serves as the probe. It is destroyed before returning, and
				// "inventoryAll(Clone)" must exist for its position.
				GameObject basefortoggle = new GameObject();
				basefortoggle.transform.localScale = new Vector3(1f,1f,1f);
				basefortoggle.name = "startPoint";
				basefortoggle.transform.position = GameObject.Find("inventoryAll(Clone)").transform.position;
				float moveAlong = 1f;
				if (Application.loadedLevelName.Contains("room")) {
					moveAlong = 2.6f;
				}
				// Down (upDown 1) lowers y, because of the negation. The offset is 1 unit, or 2.6
				// in rooms.
				basefortoggle.transform.Translate(leftRight*moveAlong,-upDown*moveAlong,-10f);
				float distance = 999;
				
				
				//we need to pick from scratch, closest to a point offset from the inventory bubble
				
				for (int i=0;i<CardHandle.toggleChoices.Count;i++) {
					
					
					if (CardHandle.toggleChoices[i] != null) {
						// Vertical gaps weigh 1.3 times horizontal gaps. A card 1 unit below and
						// 0.5 across scores 1.3 + 0.5 = 1.8. Only cards scoring under 999 can be
						// chosen.
						float distTemp = Mathf.Abs(CardHandle.toggleChoices[i].transform.position.y-basefortoggle.transform.position.y)*1.3f + Mathf.Abs(CardHandle.toggleChoices[i].transform.position.x-basefortoggle.transform.position.x);
						if (distTemp < distance) {
							chosenObject = CardHandle.toggleChoices[i];
							distance = distTemp;
						}
					}
				}
				Destroy(basefortoggle);
			} else {
				
				if (upDown != 0) {
					float currRitem = chosenObject.transform.position.y;
					List<GameObject> listToUse = new List<GameObject>();
					
					for (int i=0;i<CardHandle.toggleChoices.Count;i++) {
						// Candidates must lie more than 0.2 beyond the current y in the pressed
						// direction. This always excludes the current pick, and cards in the same
						// row.
						float temppoint = currRitem + 0.2f * -upDown;
						bool putThere = false;
						if (upDown > 0) {
							if (CardHandle.toggleChoices[i].transform.position.y < temppoint) {
								putThere = true;
							}	
						} else {
							if (CardHandle.toggleChoices[i].transform.position.y > temppoint) {
								putThere = true;
							}	
						}
						if (putThere) {
							listToUse.Add(CardHandle.toggleChoices[i]);
						}
					}
					
					float distance = 999;
					for (int i=0;i<listToUse.Count;i++) {
						// The vertical step uses plain Euclidean distance, unlike the weighted
						// score used for horizontal moves.
						float distTemp = Vector2.Distance(new Vector2(CardHandle.togglePick.transform.position.x,CardHandle.togglePick.transform.position.y), new Vector2(listToUse[i].transform.position.x,listToUse[i].transform.position.y));
						if (distTemp < distance) {
							chosenObject = listToUse[i];
							distance = distTemp;
						}
					}
					
					
				} else if (leftRight != 0) {
					float currRitem = chosenObject.transform.position.x;
					List<GameObject> listToUse = new List<GameObject>();
					
					for (int i=0;i<CardHandle.toggleChoices.Count;i++) {
						
						// The horizontal margin is 1.2, or 2 in rooms. It drops to 0.1 for room
						// slots 0 and 2 moving left, for slot 2 moving left with fewer than three
						// ready cards, and whenever a card waits at discard.
						float temppoint = 1.2f;
						
						if (Application.loadedLevelName.Contains("room")) {
							
							temppoint = 2f;
							if (chosenObject.GetComponent<CardHandle>().myInventoryNum == 0 || chosenObject.GetComponent<CardHandle>().myInventoryNum == 2) {
								if (leftRight == -1) {
									temppoint = 0.1f;
								}
							}
						} else {
							temppoint = 1.2f;
							if (chosenObject.GetComponent<CardHandle>().myInventoryNum == 2 && CardHandle.readyFeeling.Count < 3 && leftRight == -1) {
								temppoint = 0.1f;
							}
							if (CardHandle.newCardAtDiscard != null) {
								temppoint = 0.1f;
							}
						}
						
						
						// Slots 3 and 5 moving right also use the narrow 0.1 margin.
						if (chosenObject.GetComponent<CardHandle>().myInventoryNum == 3 || chosenObject.GetComponent<CardHandle>().myInventoryNum == 5) {
							if (leftRight == 1) {
								temppoint = 0.1f;
							}
						}
						
						// Candidates must lie past current x plus margin × direction. Example: at
						// x 2.0 moving right with margin 1.2, only cards with x above 3.2 qualify.
						float temppoint2 = currRitem + temppoint * leftRight;
						bool putThere = false;
						if (leftRight > 0) {
							if (CardHandle.toggleChoices[i].transform.position.x > temppoint2) {
								putThere = true;
							}	
						} else {
							if (CardHandle.toggleChoices[i].transform.position.x < temppoint2) {
								putThere = true;
							}	
						}
						if (putThere) {
							listToUse.Add(CardHandle.toggleChoices[i]);
						}
					}
					
					float distance = 999;
					for (int i=0;i<listToUse.Count;i++) {
						float distTemp = Mathf.Abs(CardHandle.togglePick.transform.position.y-listToUse[i].transform.position.y)*1.3f + Mathf.Abs(CardHandle.togglePick.transform.position.x-listToUse[i].transform.position.x);
						
						if (distTemp < distance) {
							chosenObject = listToUse[i];
							distance = distTemp;
						}
					}
				}
				//we need to just move from our spot
			}
			
			return chosenObject;
	}
	
	/// <summary>
	/// Steps through toggleChoices by index with wrap-around, ignoring position. After a rebuild
	/// resets toggleNum to 0, the first down step selects index 1 and the first up step selects the
	/// last card. For example, with 4 cards at index 3, down wraps to 0.
	/// </summary>
	private void ChooseStairwayToggle(int dir) {
		if (CardHandle.toggleChoices.Count > 0) {
			if (CardHandle.togglePick != null) {
				CardHandle.togglePick.GetComponent<CardHandle>().MouseIsExit();
			}
			
			if (dir == 1) {
				CardHandle.toggleNum++;
				
				if (CardHandle.toggleNum >= CardHandle.toggleChoices.Count) {
					CardHandle.toggleNum = 0;
				}
				
			} else {
				CardHandle.toggleNum--;
				
				if (CardHandle.toggleNum < 0) {
					CardHandle.toggleNum = CardHandle.toggleChoices.Count - 1;
				}
			}
			
			GameObject lastPick = CardHandle.toggleChoices[CardHandle.toggleNum];
			CardHandle.togglePick = lastPick;
			
			 
			
			if (CardHandle.togglePick != null) {
				CardHandle.togglePick.GetComponent<CardHandle>().MouseIsOver();
			}
			
			stairFadeUp = 1;
			
		}
		
	}
	
	/// <summary>
	/// Does nothing for a null sound. Otherwise it spawns a fade object that adjusts the sound
	/// toward goal. waitTime is not passed on.
	/// </summary>
	public static void PublicOneSoundVolume(float waitTime, float adjust, float goal, GameObject theSound, bool letGo) {
		if (theSound != null) {
			
			GameObject sod = (GameObject) Instantiate(Resources.Load("SoundFadeObject"));
			sod.GetComponent<SoundFadeObject>().InitFade(adjust,goal,theSound,letGo);
		}	
	}
	
	/// <summary>
	/// Keeps the bubble's colour and replaces only its alpha.
	/// </summary>
	private void InventoryBubbleAlpha(float ialpha) {
		
		float temp2 = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.r;
		float temp3 = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.g;
		float temp4 = CardHandle.inventorySprite.GetComponent<tk2dSprite>().color.b;
		CardHandle.inventorySprite.GetComponent<tk2dSprite>().color = new Color(temp2,temp3,temp4,ialpha);
		
	}
	
}
