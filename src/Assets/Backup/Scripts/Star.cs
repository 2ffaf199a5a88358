/*
 * Runs a collectible star. It tints itself by chapter, adds itself to a shared list, and creates
 * the shared chime and win sounds the first time any star needs them. When the player's capsule
 * touches it, it plays the chime and counts toward a chapter threshold. Reaching the threshold
 * plays the win sound, spawns a chapter effect and moves every listed star away. Stars are hidden
 * by moving them far down, not destroyed.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	
	public float driftY;
	public float radiusDrift = 10f;
	public bool isActive = true;
	// Use this for initialization
	void Start () {
		float ch = Globe.chapter;
		Color myColor = new Color(0, 0.2f, 0.1f, 1);
		if (ch == 1){
			myColor = new Color(0.9f,0.9f,0.9f,1);
		}
		if (ch == 2){
			myColor = new Color((float)(136.0/255.0),(float)(98.0/255.0),(float)(103.0/255.0),1);
		}
		gameObject.GetComponent<tk2dSprite>().color = myColor;
		InitStar();
		if (Globe.chime1 == null){
			Globe.chime1 = (GameObject)Instantiate(Resources.Load ("chime1Object"));
		}
		if (Globe.win1 == null){
			Globe.win1 = (GameObject)Instantiate(Resources.Load("winObject"));
		}
	}
	
	public void InitStar(){
		Globe.roomStars.Add (transform.gameObject);
	}
	
	void OnTriggerEnter(Collider other){	
		if (other.name == "capsule_controller"){							
			// Pitch uses the count before this star is added, and integer Random.Range never
			// returns 12; with 3 stars collected and a roll of 10, the pitch is 1.6.
			Globe.chime1.GetComponent<AudioSource>().pitch = 1+(Globe.collectStars*Random.Range(9, 12)*0.02f);
			Globe.chime1.GetComponent<AudioSource>().Play();
			if (isActive){
				Globe.collectStars++;
				if (Globe.collectStars < Globe.collectStarsThreshold){
					PublicCreateParticle("new_star"+(Globe.collectStars),80,transform.position);
				}
				else if (Globe.collectStars == Globe.collectStarsThreshold){
					Globe.win1.GetComponent<AudioSource>().Play();
					PublicCreateParticle("new_chapter",180,transform.position);
					for (int i = 0; i < Globe.roomStars.Count; i++){
						Globe.roomStars[i].transform.Translate(0,-99999,0);
					}
				}
			}
			else{
				// Each touch on an inactive star lowers the shared chime volume for every later
				// touch.
				Globe.chime1.GetComponent<AudioSource>().volume-=0.03f;
			}
			transform.Translate (0,-99999,0);
		}
	}
	
	public static void PublicCreateParticle(string theParticle, int delay, Vector3 pos){
		GameObject newStar = (GameObject)Instantiate(Resources.Load(theParticle));
		newStar.transform.position = pos+new Vector3 (0,4,-5);
		newStar.AddComponent<FadeDown>();
		newStar.GetComponent<FadeDown>().InitIt(0.01f,delay,0,1f);
		newStar.GetComponent<Rigidbody>().AddForce(new Vector3(0,10,0)*10);
	}
	
	void Update () {
		if (driftY != 0){
			float dist = Vector3.Distance(transform.position, Globe.thePlayer.transform.position);
			int rightSide = 1;
			// The sign is -1 when the player is to the right, so the star moves sideways away from
			// the player while it rises, by a fixed amount each frame.
			if (Globe.thePlayer.transform.position[0]-transform.position[0] > 0){
				rightSide = -1;
			}
			if (dist < radiusDrift){
				transform.Translate (rightSide*driftY,driftY,0);
			}
		}
	}
}
