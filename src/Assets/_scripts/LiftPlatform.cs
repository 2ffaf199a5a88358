/*
 * Moves a platform by YChange each frame, scaled by 50 times deltaTime. Within 4 units of YLimit
 * the sprite blinks red and white, faster over time. Past YLimit it turns white again and, after
 * 0.1 seconds, drops back to YStart, lifting the player 0.4 first if they stand on it.
 */
using UnityEngine;
using System.Collections;

public class LiftPlatform : MonoBehaviour {

	/// <summary>
	/// -1000 means "use the starting y position", which Start then fills in.
	/// </summary>
	public float YStart = -1000; 
	public float YChange;
	public float YLimit;

	int blink;
	int blinkCount;
	int blinkMod = 4;

	GameObject player;
	bool changing;
	
	// Use this for initialization
	void Start () {
		
		if (YStart == -1000) {
			YStart = transform.position[1];
		}
		
		blink = 0;
		blinkCount = 0;
		blinkMod = 4;
		
		player = GameObject.Find ("capsule_controller");
	}
	
	// Update is called once per frame
	void Update () {

		transform.Translate(0f, YChange * Time.deltaTime * 50f, 0f);
		if (transform.position[1] > YLimit) {
			// The changing flag stops a second reset coroutine from starting during the 0.1 second
			// wait.
			if (changing) {
				return;
			}
			changing = true;

			if (transform == player.GetComponent<PlatformerController>().jump.watchPlatform) {				
				player.transform.Translate(0f, 0.4f, 0);
			}

			StartCoroutine(DoChangeState(0.1f));
			transform.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f, 1.0f);
		}
		else if (transform.position[1] > YLimit - 4f) {
			blinkCount++;
			
			if (blinkCount % blinkMod == 0) {
				if (blink == 0) {
					blink = -1;	
					transform.GetComponent<tk2dSprite>().color = new Color(1.0f,0.5f,0.5f, 1.0f);
				}
				else {
					blink = 0;
					transform.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f, 1.0f);
					// After each full red-and-white cycle the interval shrinks from 4 frames down
					// to a floor of 2, so the blinking speeds up.
					blinkMod--;
					if (blinkMod < 2) {
						blinkMod = 2;
					}
				}
				
				blinkCount = 0;
			}
			
		}
	}
	
	IEnumerator DoChangeState(float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
		transform.position = new Vector3(transform.position[0], YStart, transform.position[2]);

		//Attempt to fix animation bounce while jumping on sinking platform
		player.GetComponent<PlatformerController>().jump.bounceIt = false;
		changing = false;
	}	

}
