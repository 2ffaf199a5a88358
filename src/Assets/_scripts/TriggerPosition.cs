/*
 * Handles the player entering this hidden trigger, and respawn spots. Before chapter 3 the player
 * is moved to aSpot and the platform blink starts, and the we_bar object and the spot are kept 2
 * units apart vertically. From chapter 3 on, the room's stars and cards are cleared and room_A1 is
 * loaded. Update also sends the player back to aSpot when out of bounds.
 */
using UnityEngine;

public class TriggerPosition : MonoBehaviour {

	public Vector3 spot;
	public bool weSpotEnable; 

	GameObject weSpot;
	GameObject player;
	/// <summary>
	/// Respawn point, shared by the trigger and by Update.
	/// </summary>
	Vector3 aSpot;

	/// <summary>
	/// The chapter is read once in Start, so later changes to Manage.currentCategory don't affect
	/// this trigger.
	/// </summary>
	int myChapter;
	
	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer>().enabled = false;
		
		weSpot = GameObject.Find ("we_bar");
		player = GameObject.Find ("capsule_controller");
		// Keeps the player's own z, so a respawn only moves it in x and y.
		aSpot = new Vector3(spot[0], spot[1], player.transform.position[2]);
			
		myChapter = Manage.currentCategory;
	}
	
	void OnTriggerEnter(Collider other) {
	
		if (other.name == "capsule_controller") {
			
			if (myChapter < 3) {
			
				if (weSpotEnable) {
					// Follows we_bar and stays changed, so later out-of-bounds resets in Update
					// also use this position.
					aSpot = weSpot.transform.position + new Vector3(0,-2f,0);
				}
				else {
					weSpot.transform.position = aSpot + new Vector3(0f, 2f,0f);//This is the odd version for forest. 
				}

				other.transform.position = aSpot;

				GameObject.Find ("anim").GetComponent<PlatformAnimation>().StartBlink();
			}
			else {
				Globe.roomStars.Clear();
				Globe.roomCards.Clear();
				CardHandle.PublicCleanChildren();
				Application.LoadLevel ("room_A1");
			}
		}	
	}
	
	void Update () {
		
		bool goSpot = false;
		
		// More than 100 units above or below the origin counts as out of bounds.
		if (Mathf.Abs(player.transform.position[1]) > 100f) {
			goSpot = true;	
			print("Woah!! We went way out of bounds. Brought back in?");
		}

		if (myChapter > 2 && Input.GetKeyDown(KeyCode.J) && Globe.cheatKeysOn) {
			goSpot = true;	
		}
		
		if (goSpot) {
			player.transform.position = aSpot;
		}
	}
}
