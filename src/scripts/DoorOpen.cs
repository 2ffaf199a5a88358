/*
 * Opens and closes this door sprite as the object named "anim" comes near, once onIt is set and
 * the hallway puzzle's stairwasdCount exceeds 9050. State 0 is closed and 2 is open. Opening plays
 * a sound and fades in an ambient loop held in Globe and its list, and closing fades out that
 * shared ambient sound.
 */
using UnityEngine;

public class DoorOpen : MonoBehaviour {

	private int state = 0;
	private GameObject player;
	private tk2dAnimatedSprite anim;
	private GameObject hallwayPuzzle;
	private float distThreshold = 6.5f;

	public bool onIt = true;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("anim");
		anim = GetComponent<tk2dAnimatedSprite>();
		hallwayPuzzle = GameObject.Find("guiPuzzleTexture");
	}
	
	// Update is called once per frame
	void Update () {
		if (onIt){
			if (hallwayPuzzle.GetComponent<GuiHallwayPuzzle>().stairwasdCount>9050){
			
				// distX is signed, so a player anywhere to the left counts as near: a player at x
				// 2 and a door at x 10 give -8, which is below 6.5.
				float distX = player.transform.position.x-transform.position.x;
				switch (state){
					case 0:
						if (distX<distThreshold){
							if (Mathf.Abs (player.transform.position.y - transform.position.y)<5.0f){
								// The state changes even if the sprite has no doorOpen clip; only
								// the animation and sounds depend on the clip.
								state = 2;
								if (anim.GetClipByName("doorOpen")!=null){
									anim.Play("doorOpen");
									GameObject newSound;
									newSound =(GameObject)Instantiate(Resources.Load ("stairSounds/doorOpenSound"));
									newSound.GetComponent<AudioSource>().Play();
									Globe.doorAmbienceSound = (GameObject)Instantiate(Resources.Load ("stairSounds/doorAmbienceSound"));
									Globe.doorAmbienceSound.GetComponent<AudioSource>().Play();
									Globe.doorAmbienceSound.GetComponent<AudioSource>().volume = 0.0f;
									Globe.doorAmbienceList.Add(Globe.doorAmbienceSound);
									LoadAnswers.PublicOneSoundVolume (0.02f, 0.03f, 0.3f, Globe.doorAmbienceSound , false);
								}
							}
						}
						break;
					case 2:
						if (distX>distThreshold || Mathf.Abs(player.transform.position.y - transform.position.y)>5.0f) {
							state = 0;
							if (anim.GetClipByName("doorClose")!=null){
								anim.Play("doorClose");
								GameObject newSound;
								newSound =(GameObject)Instantiate(Resources.Load ("stairSounds/doorCloseSound"));
								newSound.GetComponent<AudioSource>().Play();
								LoadAnswers.PublicOneSoundVolume (0.02f, -0.025f, 0.0f, Globe.doorAmbienceSound, true);
							}
						}
						break;
				}
			}
		}
	}

	public void OpenIt(){
		// Only moves state 0 to 1, a value no case in Update handles, so the door then stops
		// reacting to distance.
		if (state==0){
			state = 1;
		}
	}
}
