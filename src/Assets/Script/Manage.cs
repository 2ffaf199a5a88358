/*
 * Keeps the hallway state in static fields that outlive scene reloads, and builds the hallway each
 * time this object wakes. On the first pass Awake resets that state and may build the figure table
 * from a text resource, then picks the room's figures and draws them; on later passes it draws the
 * figures already chosen. Drawing tiles the background, lays one package per figure on a
 * descending diagonal, and adds a shifted copy of each, all recorded in packageStack.
 * configurePackage fills each package from figuresInRoom by index, and coroutines move the player
 * and re-enable bouncers once the player settles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
            
public class Manage : MonoBehaviour {

	public TextAsset GameAsset;
	public static WWW www;
	/// <summary>
	/// Chapter rows by figure columns; drawing reads figures by chapter row, and entries may be
	/// null.
	/// </summary>
	public static DoorObject[,] figureList = new DoorObject[5,40]; // figures[row, col] = doorobj.
	public static int[] figureSubGroupSize = new int[5];
	/// <summary>
	/// figuresInRoomLength is the next free slot, so each append must stay within these 30 entries.
	/// </summary>
	public static DoorObject[] figuresInRoom = new DoorObject[30];
	public static int figuresInRoomLength = 0;
	/// <summary>
	/// Figures added per batch, indexed by chapter; drawDoors uses it to find the first package of
	/// the latest batch.
	/// </summary>
	public static int[] figuresPerAddition = new int[4];
	public static Vector3 startPos = new Vector3(0.0f,0.0f,0.0f);
	public static string nextLevel = "nothing";
	public static string currentFigureSprite = "01";
	public static string currentFigureName = " ";
	public static int currentFigureID =999;
	public static int currentCategory = -1000;
	public static int currentSqueeze = 1;
	public static string recentFail = string.Empty;
	public static int lastDoor = 0;
	public static int[] levelRangeBegin = new int[5];
	public static int[] levelRangeMax = new int[5];
	public static bool specialLevel = false;
	public static GameObject lastPackage = null;
	public static List<GameObject> packageStack = new List<GameObject>();
	public static string online = "amazon";



	void InitStaticVarsManage()
	{
		// This clears slots 0 through 28.
		for (int i = 0; i < 29; i++) {
			figuresInRoom[i] = null;
		}
		figuresInRoomLength = 0;
		figuresPerAddition[0] = 5;
		figuresPerAddition[1] = 5;
		figuresPerAddition[2] = 10;
		figuresPerAddition[3] = 5;
		startPos = new Vector3(0.0f,0.0f,0.0f);
		nextLevel = "nothing";
		currentFigureSprite = "01";
		currentFigureName = string.Empty;
		currentCategory = -1000;
		currentSqueeze = 1;
		recentFail = string.Empty;
		lastDoor = 0;
		for (int i = 0; i < 5; i++) {
			levelRangeBegin[i] = 0;
		}
		levelRangeMax[0] = 4;
		levelRangeMax[1] = 4;
		levelRangeMax[2] = 4;
		levelRangeMax[3] = 4;
		levelRangeMax[4] = 4;
		specialLevel = false;
		lastPackage = null;

		packageStack.Clear();
		// Only availability is reset here; the table itself persists across resets.
		for (int r = 0; r < 5; r++) {
			for (int c = 0; c < 40; c++) {
				if(figureList[r,c] != null)
					figureList[r,c].available = true;
			}
		}
		
		
	}
	
	void Awake()
	{
		// manageFirstTime picks between a full rebuild of the room and a redraw of the figures
		// already in figuresInRoom.
		if (Globe.manageFirstTime) {
			InitStaticVarsManage ();
			for(int i = 0; i < 5; i++)
			{
				levelRangeBegin[i] = 0;
			}
			Globe.manageFirstTime = false;
			if(Globe.totalManageFirstTime)
			{
				// The figure table is filled from the bundled offlineFigures text only on the very
				// first run; later runs reuse the static figureList.
				if(Globe.totalFirstTime)
				{
					TextAsset asset = (TextAsset)Resources.Load("offlineFigures");
					GameObject queryO = (GameObject)Instantiate(Resources.Load("QueryGameObject"));
					queryO.GetComponent<QueryFigure_Statement>().MakeFigureList(asset.text);
					Globe.InitStaticVarsCardGlobe();
					print("debug only, right?");
				}
				Globe.totalManageFirstTime = false;
			}

			MakeDoors(); // not makeFigureList.

		} else {
			// Later visits skip MakeDoors, so no figures are appended; the existing figures are
			// drawn again, unless resetFlag makes drawDoors add a batch.
			LoadAnswers.PublicOneSoundVolume(0.02f,0.01f,0.2f,Globe.rainSound,false);
			drawDoors();
			
		}
		nextLevel = "nothing";
		GameObject answerList = GameObject.Find("manager_level");
		// Runs after either branch, so the card layout follows the packages drawn above.
		answerList.GetComponent<LoadAnswers>().PositionCards(1000,0.0f);
		LoadAnswers.LayOutExistingInventory(0,CreateLevel.hallwayScale,false);
	}

	void MakeDoors()
	{
		// Order matters: figures are appended before drawDoors reads figuresInRoomLength.
		AddDoors2();
		drawDoors();
	}

	void addDoors()
	{
		int chapt = (int)Mathf.Floor(Globe.chapter);
		int additionsForChapter = figuresPerAddition[chapt];
		int numIters = figureSubGroupSize[chapt] / additionsForChapter;
		int offset = additionsForChapter;
		int i;
		float itFloat = Mathf.Floor(UnityEngine.Random.Range(0.0f,((float)numIters)-0.001f));
		int it = (int)itFloat;
		do{
			i = it * offset;
		}while(figureList[chapt,i] == null);

		for(int added = 0; added < additionsForChapter; added++) {
			DoorObject fig = null;

			while(fig == null) {

				if(i > figureSubGroupSize[chapt]) {
					i = 0;
				}
				fig = figureList[chapt, i];
				figuresInRoom[figuresInRoomLength] = fig;
				figuresInRoomLength++;
				i++;
			}
		}

	}

	/// <summary>
	/// Appends the first 5 columns of the chapter's row, or 10 in chapter 2, after any figures
	/// already in the room; repeated calls grow the list instead of replacing it.
	/// </summary>
	void AddDoors2()
	{
		int many = 5;
		if(Globe.chapter == 2)
		{
			many = 10;
		}
		for(int i = 0; i < many; i++)
		{
			figuresInRoom[figuresInRoomLength] = figureList[Globe.chapter,i];
			figuresInRoomLength++;
		}
		
	}

	void drawDoors() // All Packages version.
	{
		// Adds a batch on reset; resetFlag is cleared at the end of this method, so this happens
		// once per reset.
		if(Globe.resetFlag)
		{
			AddDoors2(); // For debug, new doors everytime.
		}

		// These two markers only supply the start position and are destroyed once it has been
		// read.
		GameObject firstP = GameObject.Find("package_first");
		GameObject lastP = GameObject.Find("package_last");
		Vector3 iterative = firstP.transform.position;
		float xDist = 6.1f;
		float yDist = -11.55f;
		float firstY = iterative[1];
		float firstX = iterative[0];

		float xS = -19.0f;
		int xC = 65;

		float yS = -19.0f+99f;
		int yC = 11;

		// Background grid of 11 rows by 65 tiles on a 9.37 step, starting at x -19, y 80 and
		// stepping down a row each pass.
		for(int k = 0; k < yC;k++)
		{


			for(int j = 0; j < xC;j++)
			{
				GameObject wall = (GameObject)Instantiate(Resources.Load("wallPattern1"));
				wall.transform.position = new Vector3(xS,yS,25.0f);

				wall.AddComponent<Wallpaper>();
				wall.GetComponent<Wallpaper>().SetUp(9.37f*4,-9.37f*11,55,true,0.0f);

				wall.AddComponent<Paralax>();
				wall.GetComponent<Paralax>().StartIt(-0.05f,-0.05f);


				xS += 9.37f;
			}
			xS = -19.0f;
			yS +=  -9.37f;
		}


		float heightOff = 71.9f-9.0f;

		// Two translucent bands, lower at y -70 and upper 62.9 above it, repeated 26 times across
		// at a 6.76 spacing.
		for(int k = 0; k < 26; k++)
		{
			for(int j = 0; j < 2; j++)
			{
				GameObject wall = (GameObject)Instantiate(Resources.Load("wallPatternColor"));
				wall.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.4f);
				wall.transform.position = new Vector3(-10+(k*6.76f),-70+(heightOff*j),22);
				
				wall.AddComponent<Wallpaper>();
				wall.GetComponent<Wallpaper>().SetUp(65.0f,-heightOff*2,70,false,0.0f);
			}

		}

		Destroy(firstP);
		Destroy(lastP);

		string prefix = "hallway_package/";
		string itemName = prefix + "hallway_package";
		List<GameObject> packageIters = new List<GameObject>();
		// Index of the first package in the latest batch; for example 10 figures with 5 per
		// addition gives 5.
		int lastOne = figuresInRoomLength - figuresPerAddition[(int)Mathf.Floor(Globe.chapter)];
		int i;
		for (i = 0; i < figuresInRoomLength; i++)
		{
			itemName = prefix + "hallway_package";
			GameObject newNode = (GameObject)Instantiate(Resources.Load(itemName));
			packageIters.Add(newNode);
			// Packages step 6.1 right and 11.55 down each; for example i = 3 sits at firstX + 18.3
			// and firstY - 34.65.
			newNode.transform.position = new Vector3(firstX+(i*xDist) ,firstY ,iterative[2]);

			configurePackage(i,newNode,figuresInRoomLength,xDist,yDist);
			firstY += yDist;

			// After a reset in chapters above 0, the player is placed by the first package of the
			// new batch instead of by a matching door in configurePackage.
			if(i == lastOne)
			{
				if (Globe.chapter > 0 && Globe.resetFlag)
				{
					// hold off on packages wobbling. poition them on stairs
					StartCoroutine(PositionPlayerOnStairs(0.5f,newNode.transform.position+ new Vector3(5.5f,-5.0f,0.0f)));
				}
			}
		}
		
		// The full span of the diagonal; with n packages it is n * 6.1 across and n * -11.55 down.
		float shiftUPDOWN = firstY - iterative[1];
		float shiftRIGHTLEFT = i*xDist;

		// A second copy of every package is placed one full span up and to the left, so the row
		// extends before the first original. These copies pass extra 0, which gives them the light
		// window variant and rules them out for player placement.
		for (int c = 0; c < figuresInRoomLength; c++)
		{
			itemName = prefix + "hallway_package";
			GameObject newNode = (GameObject)Instantiate(Resources.Load(itemName));
			packageStack.Add(newNode);
			GameObject otherNode = packageIters[c];
			newNode.transform.position = new Vector3(otherNode.transform.position[0],otherNode.transform.position[1] ,iterative[2]);
			newNode.transform.Translate(-shiftRIGHTLEFT,-shiftUPDOWN,0.0f);
			configurePackage(c,newNode,0,xDist,yDist);
		}
		// packageStack ends with all copies followed by all originals, 2 × figuresInRoomLength
		// entries.
		for(int c = 0; c < figuresInRoomLength;c++)
		{
			packageStack.Add(packageIters[c]);
		}

		if (Globe.resetFlag)
		{
			Globe.resetFlag = false;
		}

		GameObject answerList = GameObject.Find("manager_level");
		answerList.GetComponent<LoadAnswers>().TallyToggleChoices(0.5f,false);
	}

	/// <summary>
	/// Waits so the packages can settle, moves the player with Scoot, and keeps bouncers off until
	/// FlipBouncer sees the player stop falling.
	/// </summary>
	IEnumerator PositionPlayerOnStairs(float waitTime,Vector3 pos)
	{
		yield return new WaitForSeconds(waitTime);
		GameObject player = GameObject.Find("capsule_controller");
		player.AddComponent<Scoot>();
		player.GetComponent<Scoot>().InitIt(pos,true,false,false,0.0f,4.5f,0.1f,70.0f);
		Globe.bouncersOn = false;
		StartCoroutine(FlipBouncer(0.1f,player,true,999999));
	}

	/// <summary>
	/// Polls every 0.1 s and sets bouncersOn only once the player's y changes by less than 1
	/// between checks. The starting prevY of 999999 forces at least one more poll.
	/// </summary>
	IEnumerator FlipBouncer(float waitTime, GameObject player,bool val,float prevY)
	{
		yield return new WaitForSeconds(waitTime);
		if(Mathf.Abs(player.transform.position.y-prevY) < 1.0f)
		{
			Globe.bouncersOn = val;
		}else{
			StartCoroutine(FlipBouncer(0.1f,player,val,player.transform.position.y));
		}
	}




	/// <summary>
	/// i indexes figuresInRoom, so package i shows figure i. extra is 0 for the shifted copies and
	/// the room length for originals. The door branch runs only if the package has a door_base_2
	/// child, but Package.SetUp runs either way.
	/// </summary>
	private void configurePackage(int i,GameObject package,int extra,float xDist,float yDist)
	{

		GameObject door = findPart(package,"door");
		GameObject door_full = findPart(package,"door_full");
		GameObject door_frame = findPart(package,"door_frame");
		// findPart has no "textMesh" case, so this falls to its default and returns the child
		// named TextMesh.
		GameObject label = findPart(package,"textMesh");
		GameObject win = findPart(package,"window");
		GameObject wallframe = findPart(package,"wallframe");
		GameObject bubble = findPart(package,"bubble");
		GameObject bounceArrow = findPart(package,"bounceArrow");
		GameObject holdChapters = findPart(package,"hold_chapters");
		GameObject blockDoor = findPart(package,"block_door");

		Color col = new Color(0.50f,0.44706f,0.52549f,1.0f);

		if(door!=null)
		{

			door.GetComponent<Door>().SetUp(figuresInRoom[i].myName,label,figuresInRoom[i].myCategory,i,
			                                figuresInRoom[i].available,figuresInRoom[i].figureSpriteID,figuresInRoom[i].figureAlignmentType,
			                                figuresInRoom[i].figureSubGroupID,figuresInRoom[i].figureID); // name
			bubble.GetComponent<tk2dSprite>().color = new Color(0.9f,0.9f,0.9f,1.0f);
			int cat = door.GetComponent<Door>().myCategory;
			if(cat == 1)
			{
				col = new Color(0.3f,0.4f,0.3f,1.0f);
			}
			if(cat == 2)
			{
				col = new Color(0.3f,0.3f,0.4f,1.0f);
			}
			if(cat == 3)
			{
				col = new Color(0.533333f,0.3843f,0.4039f,1.0f);
			}
			// From chapter 4 on, unavailable figures keep their normal look and open doors.
			if(!figuresInRoom[i].available && Globe.chapter < 4)
			{
				// A solid collider blocks walking into the door, and the greys mark the figure as
				// unavailable.
				BoxCollider bCol = blockDoor.GetComponent<BoxCollider>();
				bCol.isTrigger = false;
				door_full.GetComponent<DoorOpen>().onIt = false;
				col = new Color(0.5f,0.5f,0.5f,1.0f);
				bubble.GetComponent<tk2dSprite>().color = new Color(0.5f,0.5f,0.5f,1.0f);
				if(label != null)
				{
					label.GetComponent<tk2dTextMesh>().color = new Color(0.5f,0.5f,0.5f,0.2f);
				}
			}
			label.GetComponent<tk2dTextMesh>().Commit();

			// Decorations appear only on every fifth package (i = 4, 9, 14 and so on); hidden
			// parts are moved far off to the left rather than disabled.
			if(((i+1)%5 != 0) || cat == 0 || cat == 3)
			{
				wallframe.transform.Translate(-99999.0f,0.0f,0.0f);
			}else{
				GameObject picture = wallframe.transform.Find("picture").gameObject;
				int catNum = cat+1;
				string x = string.Empty;
				if(i > 15)
				{
					x = "b";
				}
				// For example category 1, subgroup 2 at i = 19 gives "picture_2_2b"; indices above
				// 15 use the b variant.
				string pictureName = "picture_"+catNum+"_"+figuresInRoom[i].figureSubGroupID+x;
				if(picture.GetComponent<tk2dAnimatedSprite>().GetClipByName(pictureName) != null)
				{
					picture.GetComponent<tk2dAnimatedSprite>().Play(pictureName);
				}else{
					print("picture not work: "+pictureName+" "+figuresInRoom[i].myName+" "+i+" b:"+x);
				}
			}

			// Windows show only for categories 0 and 3, the opposite of the wall pictures.
			if(((i+1)%5 != 0) || cat == 1 || cat == 2)
			{
				win.transform.Translate(-999999.0f,0.0f,0.0f);
			}else{

				int lightOrDark = 1;

				if(extra != 0)
				{
					lightOrDark = 2;
				}
				int catOffset = 0;
				if(cat == 3)
				{
					catOffset = 2;
				}
				// Gives window1 to window4: copies use 1, originals 2, and category 3 adds 2, so
				// an original in category 3 plays window4.
				string windowName = "window"+(lightOrDark+catOffset);
				if(win.GetComponent<tk2dAnimatedSprite>().GetClipByName(windowName) != null)
				{
					win.GetComponent<tk2dAnimatedSprite>().Play(windowName);
				}
				

			}

			if(((i+1)%5 != 0))
			{
				holdChapters.transform.Translate(-99999.0f,0.0f,0.0f);
				bounceArrow.transform.Translate(-999999.0f,0.0f,0.0f);
			}

			door.GetComponent<tk2dSprite>().color = col;
			door_frame.GetComponent<tk2dSprite>().color = col;
			door_full.GetComponent<tk2dAnimatedSprite>().color = col;

			// Returning from a level puts the player by the original door of the figure last
			// chosen, skipped during a reset.
			if(currentFigureName == door.GetComponent<Door>().myText && !Globe.resetFlag && extra != 0)
			{
					// hold off on packages wobbling. poition them on stairs
					StartCoroutine(PositionPlayerOnStairs(0.5f,door.transform.position+ new Vector3(9.0f,2.0f,0.0f)));
			}
		}







		package.GetComponent<Package>().SetUp(i,extra,xDist,yDist);
	}

	/// <summary>
	/// Scans the package's direct children by exact name; if two children share a name, the later
	/// one wins. Any part name not matched below returns the TextMesh child, and a missing child
	/// gives null.
	/// </summary>
	private GameObject findPart(GameObject package,string part)
	{
		GameObject goTop = null;
		GameObject go = null;
		GameObject goFrame = null;
		GameObject label = null;
		GameObject win= null;
		GameObject wallframe = null;
		GameObject bubble = null;
		GameObject arrow = null;
		GameObject ceiling_barrier = null;
		GameObject ceiling_fill = null;
		GameObject lastDoor = null;
		GameObject holdChapters = null;
		GameObject blockDoor = null;
		foreach(Transform child in package.transform)
		{
			if(child.name == "door_base_2")
			{
				goTop = child.gameObject;
			}
			if(child.name == "door_full")
			{
				go = child.gameObject;
			}
			if(child.name == "door_frame")
			{
				goFrame = child.gameObject;
			}
			if(child.name == "TextMesh")
			{
				label = child.gameObject;
			}
			if(child.name == "window")
			{
				win = child.gameObject;
			}
			if(child.name == "wallframe")
			{
				wallframe = child.gameObject;
			}
			if(child.name == "bubble")
			{
				bubble = child.gameObject;
			}
			if(child.name == "bounceArrow")
			{
				arrow = child.gameObject;
			}
			if(child.name == "ceiling_barrier")
			{
				ceiling_barrier = child.gameObject;
			}
			if(child.name == "ceiling_fill")
			{
				ceiling_fill = child.gameObject;
			}
			if(child.name == "door_last")
			{
				lastDoor = child.gameObject;
			}
			if(child.name == "hold_chapters")
			{
				holdChapters = child.gameObject;
			}
			if(child.name == "block_door")
			{
				blockDoor = child.gameObject;
			}
		}

		GameObject returnWhat = label;

		if(part == "door")
		{
			// The "door" part is the child named door_base_2.
			returnWhat = goTop;
		}
		if(part == "door_full")
		{
			returnWhat = go;
		}
		if(part == "door_frame")
		{
			returnWhat = goFrame;
		}
		if(part == "window")
		{
			returnWhat = win;
		}
		if(part == "wallframe")
		{
			returnWhat = wallframe;
		}
		if(part == "bubble")
		{
			returnWhat = bubble;
		}
		if(part == "block_door")
		{
			returnWhat = blockDoor;
		}
		if(part == "bounceArrow")
		{
			returnWhat = arrow;
		}
		if(part == "ceiling_barrier")
		{
			returnWhat = ceiling_barrier;
		}
		if(part == "ceiling_fill")
		{
			returnWhat = ceiling_fill;
		}
		if(part == "door_last")
		{
			returnWhat = lastDoor;
		}
		if(part == "hold_chapters")
		{
			returnWhat = holdChapters;
		}

		
		return returnWhat;
	}

}
