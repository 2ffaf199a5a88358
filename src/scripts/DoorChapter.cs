/*
 * Sets up one chapter door from how its chapter number compares with Globe.chapter, then opens it
 * when the player comes near. Start picks the label text, tint and placement once, and hides the
 * bubble and text for chapters beyond the next one. Update reacts only on the next chapter's door:
 * when the player enters range it plays the open animation and sound, starts an ambience object
 * registered in Globe.doorAmbienceList, and schedules the close sound. doorReachFlag stops this
 * from firing again until the player leaves the range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoorChapter : MonoBehaviour {
	
	private GameObject door_chapter;
	private bool doorReachFlag;
	private tk2dAnimatedSprite anim;
	private GameObject player;

	public GameObject doorAmbienceChapterSound;

	public int myChapter = 2;
	public bool available = true;


	// Use this for initialization
	void Start () {

		// Stays "now" only when myChapter equals Globe.chapter; the checks below overwrite it
		// otherwise. With Globe.chapter 2, door 1 is "old", door 2 "now", door 3 "next" and door 4
		// "future".
		string whatAction = "now";
		GameObject textMeshSprite = transform.Find ("TextMesh").gameObject;
		tk2dTextMesh textMeshBox = textMeshSprite.GetComponent<tk2dTextMesh>();

		string onclickText = "The Next Step: \n";
		string innerTextNow = "\nis right now.";
		string endClick = "\nis over.";
		GameObject bubbleMesh = transform.Find ("bubble").gameObject;
		float move = 4.5f;

		door_chapter = transform.Find ("door_chapter").gameObject;
		anim = door_chapter.GetComponent<tk2dAnimatedSprite>();
		player = GameObject.Find("anim");

		string actName = "Practice";

		// Name and tint used for any chapter number other than 2, 3 or 4.
		Color thisColor = new Color(0.3f,0.4f,0.3f,1.0f);
		if (myChapter==2){
			actName = "Run-Through";
			thisColor = new Color(0.3f,0.3f,0.4f,1.0f);
		}
		if (myChapter==3){
			actName = "Rendition";
			thisColor = new Color(0.533333f,0.3843f,0.4039f,1.0f);
		}
		if (myChapter==4){
			actName = "The End: \nPerson Who Is Never \nComing Back";
			thisColor = new Color(0.9f,0.9f,0.9f,1.0f);
			// With an empty prefix, a "next" chapter-4 door shows only its act name.
			onclickText = string.Empty;
		}

		if (myChapter<Globe.chapter){
			whatAction = "old";
		}
		if (myChapter==Globe.chapter+1){
			whatAction = "next";
		}
		if (myChapter>Globe.chapter+1){
			whatAction = "future";
		}
		if (myChapter==4){
			// Widens each child whose name contains "bubble" to 1.3 times its x scale, leaving y
			// and z as they were.
			foreach (Transform child in transform) {
				if (child.name.Contains ("bubble")){
					child.transform.localScale = new Vector3(child.transform.localScale[0]*1.3f,child.transform.localScale[1],child.transform.localScale[2]);
				}
			}
		}
		
		switch (whatAction){
			case "old":
			transform.Translate(move,0.0f,0.0f);
			thisColor = new Color(0.5f,0.5f,0.5f,1.0f);
			bubbleMesh.GetComponent<tk2dSprite>().color = new Color(0.6f,0.6f,0.6f,1.0f);
				available = false;
				textMeshBox.text = actName+endClick;
				break;
			case "now":
				transform.Translate(move,0.0f,0.0f);
				bubbleMesh.GetComponent<tk2dSprite>().color = thisColor;
				available = false;
				textMeshBox.text = actName+innerTextNow;
				break;
			case "next":
				textMeshBox.text = onclickText+actName;
				break;
			case "future":
				// A future door keeps its sprite, but its text and bubble are pushed 9999 units
				// away instead of being disabled.
				textMeshSprite.transform.Translate(9999,9999f,0.0f);
				bubbleMesh.transform.Translate (9999,9999.0f,0.0f);
				break;
		}
		// The door and its frame share one tint, so the grey set for "old" replaces the chapter
		// colour on both.
		door_chapter.GetComponent<tk2dSprite>().color = thisColor;
		transform.Find ("door_chapterframe").gameObject.GetComponent<tk2dSprite>().color = thisColor;
		// The new text appears only after Commit is called.
		textMeshBox.Commit();
	}

	// Update is called once per frame
	void Update () {
		if (transform.position.x>-1000.0f && myChapter==Globe.chapter+1){
			float distX = door_chapter.transform.position.x-player.transform.position.x;
			float distY = player.transform.position.y-door_chapter.transform.position.y;
			float heightDif = PlatformerControllerJumping.height-Globe.heightCaps[Globe.chapter];
			// distX is signed, so a player to the right of the door also satisfies distX < 11.5;
			// vertically the player must be within 5 units of the door.
			if (distX<11.5 && distY<5.0f && distY>-5.0f && anim.GetClipByName("doorOpenClose")!=null && doorReachFlag==false){
				anim.Play("doorOpenClose");
				doorReachFlag = true;
				GameObject newSound;
				newSound =(GameObject)Instantiate(Resources.Load ("stairSounds/doorOpenSound"));
				newSound.GetComponent<AudioSource>().Play();
				doorAmbienceChapterSound = (GameObject)Instantiate(Resources.Load ("stairSounds/doorAmbienceSound"));
				Globe.doorAmbienceList.Add(doorAmbienceChapterSound);
				doorAmbienceChapterSound.GetComponent<AudioSource>().Play();
				// The ambience starts at zero volume before it is handed to
				// LoadAnswers.PublicOneSoundVolume.
				doorAmbienceChapterSound.GetComponent<AudioSource>().volume = 0.0f;
				LoadAnswers.PublicOneSoundVolume (0.02f, 0.03f, 0.3f, doorAmbienceChapterSound , false);
				StartCoroutine(DoorReachFlagFlip(0.8f));
			}
			else if (distX>=11.5 || distY>=5.0f || distY<=-5.0f){
				doorReachFlag = false;
			}
		}
	}

	/// <summary>
	/// Runs waitTime seconds after the door opens, plays the close sound and passes the same
	/// ambience object back to PublicOneSoundVolume.
	/// </summary>
	IEnumerator DoorReachFlagFlip(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		GameObject newSound;
		newSound =(GameObject)Instantiate(Resources.Load ("stairSounds/doorCloseSound"));
		newSound.GetComponent<AudioSource>().Play();
		LoadAnswers.PublicOneSoundVolume (0.0f, -0.015f, 0.0f, doorAmbienceChapterSound, true);
	}
}
