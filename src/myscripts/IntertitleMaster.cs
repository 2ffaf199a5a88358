/*
 * Shows a short caption between the hallway and a room, then loads the room the hallway stored in
 * Manage.nextLevel. Start picks the caption by how many intertitles have been shown, sets a
 * reading time and starts a delayed load. Update lets input cut the wait short.
 */
using UnityEngine;
using System.Collections;

public class IntertitleMaster : MonoBehaviour {

	string aLevel;
	string[] myTitles = new string[22];

	bool skipFlag;
	
	void Start () {
		myTitles[0] = "Meanwhile.";
		myTitles[1] = "Wisdom statements will come and go.";
		myTitles[2] = "You can't have it all.";
		myTitles[3] = "If you don't keep a Love or Hate statement, \nyou will see it again.";
		myTitles[4] = "You will not be punished for what you say, \nthis is all just a rehearsal.";
		myTitles[5] = "Your friends drift one way, \nand the things you say, another.";
		myTitles[6] = "Feelings get stronger.";
		myTitles[7] = "And next";
		myTitles[8] = "You keep going.";
		myTitles[9] = "...";
		myTitles[10] = "...moreover...";
		myTitles[11] = "And then";
		myTitles[12] = "Feelings get stronger.";
		myTitles[13] = "...";
		myTitles[14] = "...";
		myTitles[15] = "...";
		myTitles[16] = "...";
		myTitles[17] = "...";
		
		
		aLevel = Manage.nextLevel;
		// The target is kept in aLevel and the shared field is reset, so the stored name is used
		// only once.
		Manage.nextLevel = "nothing";
		
		
		int titleIndex = Globe.cycle;
		if (Globe.cycle > 17) titleIndex = 17;
		string reply = myTitles[titleIndex];
		// The reading time is 0.1 s per character, with a minimum of 1 s: "Meanwhile." has 10
		// characters and gives 1 s, while a 22-character line gives 2.2 s.
		float readTime = myTitles[titleIndex].Length * 0.1f;
		if (readTime < 1) readTime = 1;
		
		Globe.cycle++;


		int chapterTest = Manage.currentCategory;
		// The hallway has already advanced this counter, so 1 here means room 0 of category 3 was
		// just chosen.
		if (chapterTest == 3 && Manage.levelRangeBegin[chapterTest] == 1) 
		{
			reply = "Remember, falling is still not failure.";
			readTime = 4;
		}
		if (chapterTest == 1 && Manage.levelRangeBegin[chapterTest] == 2) 
		{
			reply = "Later you will jump high enough.";
			readTime = 4;
		}


		skipFlag = false;
		SetText (reply);
		StartCoroutine(LoadIt(readTime,aLevel));
    
	}

	void SetText (string thisText) {

		// Get the Text Mesh component-
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		
		// Set the text you want it to say-
		textMesh.text = thisText;
			
		// Call Commit so the changes take effect!-
		textMesh.Commit();
    
	}
	
	IEnumerator LoadIt(float waitTime, string theLevel) {

		yield return new WaitForSeconds(waitTime);

		Application.LoadLevel(theLevel);

	}

	void Update () {
			// Input during the first half second is ignored.
			if (Time.timeSinceLevelLoad > 0.5f && !skipFlag) {
				// The casts cut axis values toward zero, so only a full press of 1 or -1 counts.
				if (Input.anyKeyDown || Mathf.Abs ((int) (Input.GetAxisRaw("UpAndDown") )) > 0 || Mathf.Abs ((int) (Input.GetAxisRaw("Horizontal") )) > 0 )  {
					
					// The flag keeps the immediate load from being started more than once.
					skipFlag = true;

					StartCoroutine(LoadIt(0,aLevel));
				}
			}
	}
}
