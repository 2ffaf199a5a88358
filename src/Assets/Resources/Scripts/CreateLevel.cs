/*
 * Builds the level when the scene starts. Unless the level is flagged special, it spawns and
 * starts the goal prefab, and it can fill the we_bar object with a grid of we_one copies. It then
 * resets Globe.state, lays out the cards and inventory, and finds the player. Finally it fades
 * rain, wind and, optionally, music through LoadAnswers.PublicOneSoundVolume.
 */
using UnityEngine;

public class CreateLevel : MonoBehaviour
{
	/// <summary>
	/// Shared scale that Goal multiplies into its speech bubbles and that SetupWorld passes to
	/// LayOutExistingInventory.
	/// </summary>
	public static float platformScale = 4.5f;
	public static float hallwayScale = 8f;
	public GameObject startPlatform;
	public GameObject figure;
	public float platDist = 22f;
	public int platNumber = 20;
	public string layout = "right";
	public int figureOffset = 1;
	public bool specialWorld;
	public bool wantWeBar = true;
	public GameObject theGoal;
	public float yInc;
	public bool fadeMusic;

	void Start()
	{
		if (!specialWorld) {
			CreateTheWorld();
		}

		if (wantWeBar) { 
			CreateWeBar(); 
		}

		SetupWorld();
		Globe.thePlayer = GameObject.Find("capsule_controller");
		LoadAnswers.PublicOneSoundVolume(0.02f, -0.005f, 0.00f, Globe.rainSound, false);

		// In scenes without "A1" in the name, the wind object is destroyed and replaced by a fresh
		// one that starts at volume 0 and fades up to 0.7, or 0.8 in category 2. In other scenes
		// the wind only fades down to 0.
		if (!Application.loadedLevelName.Contains("A1")) { //not chapter 1
			Object.DestroyImmediate(Globe.windSound);
			Globe.windSound = (GameObject)GameObject.Instantiate(Resources.Load("windObject"));
			Globe.windSound.GetComponent<AudioSource>().Play();
			Globe.windSound.GetComponent<AudioSource>().volume = 0f;
			float f = 0.7f;

			if (Manage.currentCategory == 2) {
				f = 0.8f;
			}
			LoadAnswers.PublicOneSoundVolume(0.02f, 0.005f, f, Globe.windSound, false);
		}
        else {
			LoadAnswers.PublicOneSoundVolume(0.02f, -0.005f, 0.00f, Globe.windSound, false);
		}

		if (fadeMusic) {
			LoadAnswers.PublicOneSoundVolume(0.02f, -0.0025f, 0.00f, Globe.music[0], false);
		}

	}

	void Update()
	{
	
	}

	void CreateTheWorld()
	{
		theGoal = (GameObject)GameObject.Instantiate(Resources.Load("goal"));
		theGoal.GetComponent<Goal>().StartIt();
	}
		
	void CreateWeBar()
	{
		GameObject weBar = GameObject.Find("we_bar");

		if (weBar.GetComponent<WeBar>().manyEnabled) {
			int xNum = weBar.GetComponent<WeBar>().xNum;
			int yNum = weBar.GetComponent<WeBar>().yNum;
			// Builds 2*xNum columns (j runs from -xNum to xNum-1) of five rows each (i runs from
			// yNum-5 to yNum-1). With xNum 4, locx runs from -0.5 to 0.375 in steps of 0.125.
			// stepY restarts at 0.01 for each column and shrinks by 0.0002 per row. With yNum 10,
			// the first two rows sit at -0.05 and -0.0588. The integer Random.Range gives a z of
			// -2 or -1.
			for (int j = -xNum; j < xNum; j++) {
				float stepY = 0.01f;
				for (int i = yNum - 5; i < yNum; i++) {
					GameObject weOne = (GameObject)GameObject.Instantiate(Resources.Load("we_one" + Globe.gender));
					weOne.transform.parent = weBar.transform;
					float locx = 0.5f / xNum * j;
					float locy = -i * stepY;
					stepY -= 0.0002f;
					weOne.transform.localPosition = new Vector3(locx, locy, Random.Range(-2, 0) * 1f);
					weOne.AddComponent<We>();
					weOne.GetComponent<We>().InitIt();
				}
			}
		}
	}

	void SetupWorld()
	{
		Globe.state = 0f;
		GameObject manager = GameObject.Find("manager_level");
		manager.GetComponent<LoadAnswers>().PositionCards(1000, 0f);
		LoadAnswers.LayOutExistingInventory(1000, platformScale, specialWorld);
		CardHandle.choseWisdomInPlatformer = false;
    }

	/// <summary>
	/// Maps 1 to 0 and every other value to 1.
	/// </summary>
	int flipNum(int num)
	{
		if (num == 1) {
			num = 0;
		}
        else {
			num = 1;
		}
		return num;
	}


}
