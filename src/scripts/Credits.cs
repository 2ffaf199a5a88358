/*
 * Plays the end credits as a timed slideshow on this object's text mesh, then leaves the scene.
 * Start fills the titles and fades the whiteOut sprite in, and nothing advances until
 * PublicDoCredits sets state to 1. Update counts in sixtieths of a second and calls DoIt once the
 * count passes CountThreshold. DoIt shows myTitles[cycle], resets the count and moves cycle on.
 * The last, empty title pushes the count past 9999 to stop Update, and it starts the delayed scene
 * load.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour {

	private int cycle;
	private float countToNext;
	private int state;

	private string[] myTitles = new string[15];

	void Start () {
		cycle = 0;
		myTitles[0] = "Rehearsals and Returns";
		myTitles[1] = "by\nJordan Vale";
		myTitles[2] = "Art and Animation by \nCasey Lorne";
		myTitles[3] = "Music by \nRiley Brookes";
		myTitles[4] = "Database Programming by \nMorgan Ashdown";
		myTitles[5] = "Font by \nQuinn Halvorsen";
		myTitles[6] = "Made with Unity and 2DToolkit";
		myTitles[7] = "Strongest Kickstarter Backers: \n \n Dana Wells \nRobin Hale \nNikhil Varma \nElin Sorby \nMarco Dunn \nTess Rowan \nOwen Kessler \nMark Lowell \nIvy Carden \nLena Moss \nHugo Brandt \nFelix Crane \nNoah Ramsey \nPaul Ortega \nBen Calder";
		myTitles[8] = "Dedicated To \nCameron Ellery";
		myTitles[9] = "Made in the Northfield Play Workshop";
		myTitles[10] = "2014";
		myTitles[11] = string.Empty;
		GameObject.Find("whiteOut").AddComponent<FadeDown>();
		GameObject.Find("whiteOut").GetComponent<FadeDown>().InitIt(0.1f,0,0,1.0f);
	}
	
	public void PublicDoCredits(){
		state = 1;
		DoIt ();
	}

	void DoIt () {
		SetText(myTitles[cycle]);
		if (cycle == 11) {
			if (Globe.encounterTweets.Count>0 && Manage.online=="amazon"){
				GameObject.Find("whiteOut").AddComponent<FadeUp>();
				GameObject.Find("whiteOut").GetComponent<FadeUp>().InitIt(0.02f,0,0,1.0f,1.0f);
			}
			StartCoroutine (CallLoadLevel (1.0f));
			countToNext = 12000.0f;
		} else if (cycle == 10) {
			if (Globe.windSound==null){
				Globe.windSound = (GameObject)Instantiate(Resources.Load("windObject"));
			}
			Globe.windSound.GetComponent<AudioSource>().Play();
			Globe.windSound.GetComponent<AudioSource>().volume = 0.0f;
			LoadAnswers.PublicOneSoundVolume (0.02f, 0.0015f, 0.4f, Globe.windSound , false);
			LoadAnswers.PublicOneSoundVolume (0.0f, -0.0015f, 0.0f, Globe.endMusic ,false);
			countToNext = 0.0f;
		} else {
			countToNext = 0.0f;
		}
		cycle++;
	}

	int CountThreshold(){
		int returnNum = 270;
		// This runs after DoIt has incremented cycle, so cycle 1 times title 0 at 330 ticks, or
		// 5.5 seconds. Title 7 gets 510 ticks (8.5 seconds) and the others 270 (4.5 seconds).
		if (cycle==1){
			returnNum = 330;
		}
		if (cycle==8){
			returnNum = 510;
		}
		return returnNum;
	}


	void Update () {
		if (state == 1){
			countToNext+=Time.deltaTime*60.0f;
			if (countToNext<9999){
				// Any key but Escape, pressed after a title's first 30 ticks, sets the count to
				// 2000. That is above every threshold, so the next title shows in the same frame.
				if (Input.anyKeyDown && !Input.GetKeyDown (KeyCode.Escape) && MenuGui.menuGui==-1 && countToNext>30.0f){
					countToNext = 2000.0f;
				} 
				if (countToNext > CountThreshold ()) {
					DoIt();
				}
			}
		}
	}

	void SetText(string thisText){
		tk2dTextMesh textMeshBox = GetComponent<tk2dTextMesh>();
		textMeshBox.text = thisText;
		textMeshBox.Commit();
	}

	IEnumerator CallLoadLevel(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if (Globe.encounterTweets.Count>0 && Manage.online=="amazon"){
			Application.LoadLevel ("twitter");
		} else {
			Application.LoadLevel ("theEnd");
		}
	}
}
