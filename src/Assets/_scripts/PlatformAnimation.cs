/*
 * Keeps an animated sprite on the player capsule, yShift below it. Each frame it picks the Idle,
 * Run or Jump clip from the PlatformerController's state and flips the sprite to face the way of
 * movement. StartBlink plays a cycling death sound, blinks the sprite and spawns a respawn
 * particle that is removed after 1.5 seconds. In "stair" levels a check first runs after 20
 * seconds, then every 10 seconds, and sends the player to "circle_score" once they are more than
 * 2000 units from their start.
 */
using UnityEngine;
using System.Collections;

public class PlatformAnimation : MonoBehaviour {
	
	string state = "Idle";
	public float yShift = 0.3f;

	tk2dAnimatedSprite anim;
	GameObject thePlayer;
	PlatformerController platformScript;
	
	public string extraToName = string.Empty;//Add this to Idle, Run, and Jump to find new sprites

	float rememberDir = 1.0f;

	GameObject particle;
	
	// Use this for initialization
	void Start () {
		thePlayer = GameObject.Find ("capsule_controller");
		platformScript = thePlayer.GetComponent<PlatformerController>();
		anim = GetComponent<tk2dAnimatedSprite>();
		
		if (Globe.death1 == null) {
			//Build death sounds...
			Globe.death1 = (GameObject) Instantiate(Resources.Load ("deathSound_object"));
		}
		
		//Circle_Score - if you play too long...
		if (Application.loadedLevelName.Contains("stair")) {
			
			Vector3 stairStart = thePlayer.transform.position;
			StartCoroutine(CheckDownward(20.0f, stairStart));
		}
		
		Globe.stairTooLong = false;
	}
	

	IEnumerator CheckDownward(float waitTime, Vector3 stairStart) {
		
		yield return new WaitForSeconds(waitTime);
		
		float dist = Vector3.Distance(thePlayer.transform.position, stairStart);
		
		if (dist > 2000f) {
			//You took too long! Get out of the playground!
			CardHandle.PublicCleanChildren();
			Globe.stairTooLong = true;
			Application.LoadLevel ("circle_score");
		}
		
		// Starts itself again, so the distance check repeats every 10 seconds for as long as this
		// object exists.
		StartCoroutine(CheckDownward(10.0f, stairStart));
		
	}

	public void StartBlink() {

		string insideOutside = string.Empty;
		if (Globe.chapter == 0 || Globe.chapter == 3) {
			insideOutside = "inside";
		}

		// The resource name is, for example, "death/deathinside3Object" in chapter 0 or 3, and
		// "death/death3Object" otherwise.
		GameObject death = (GameObject) Instantiate(Resources.Load ("death/death" + insideOutside + Globe.deathSound + "Object"));
		death.GetComponent<AudioSource>().Play();

		Globe.deathSound++;
		// deathSound cycles through 1 to 8, so each death plays the next sound.
		if (Globe.deathSound > 8) {
			Globe.deathSound = 1;
		}

		if (Globe.blinkOn) {
			// With 31 steps 0.1 seconds apart, odd counts give full alpha and even counts half
			// alpha. The blink lasts about 3 seconds and ends on count 1 at full alpha.
			StartCoroutine(Blink(0.0f, 31));
		}
	
		particle = (GameObject) Instantiate(Resources.Load ("respawnParticle" + Globe.gender));
		particle.transform.position = GameObject.Find ("we_bar").transform.position + new Vector3(0f,-1.5f,0f);
		
		StartCoroutine(MoveParticle(1.5f, particle));
	}
	
	IEnumerator Blink(float waitTime, int count) {
		
		yield return new WaitForSeconds(waitTime);
		float alpha = 1.0f;

		if (count % 2 == 0) {
			alpha = 0.5f;
		}
		
		// Keeps the sprite's current RGB and changes only its alpha.
		float red = GetComponent<tk2dSprite>().color.r;
		float green = GetComponent<tk2dSprite>().color.g;
		float blue = GetComponent<tk2dSprite>().color.b;
		Color newColor = new Color(red,green,blue,alpha);
		anim.GetComponent<tk2dSprite>().color = newColor;
		
		count--;
		if (count > 0) {	
		StartCoroutine(Blink(0.1f,count));
		}
	}
	
	
	IEnumerator MoveParticle(float waitTime, GameObject particle) {
		
		yield return new WaitForSeconds(waitTime);
		Destroy (particle);
	}
	
	// Update is called once per frame
	void Update () {
		
		float actualShift = thePlayer.transform.position.y - yShift;
		float heightDiff = transform.localScale.y;
		float direction = platformScript.movement.direction[0];
		
		// Direction is reduced to +1 or -1, and standing still counts as facing right.
		if (direction == 0) {
			direction = 1;	
		}
		if (direction > 0) {
			direction = 1;	
		}
		if (direction < 0) {
			direction = -1;	
		}
		
		string myState = state;

		// The clip is chosen in this order: jumping, falling faster than 0.10 downward, moving,
		// then idle.
		if (platformScript.jump.jumping) { //Started to be high enough to register as jump
			if (state != "Jump") {
				myState = "Jump";
			}
		}
		else if (platformScript.movement.velocity[1] < -0.10f) {//Started to fall (maybe touch edge of abyss)
			if (state != "Jump") {
				myState = "Jump";
			}
		}
		else if (platformScript.movement.isMoving == true) {

			if (state != "Run") {
				myState = "Run";
			}	
		}
		else {
			if (state != "Idle") {
				myState = "Idle";
			}	
		}
		
		transform.position = new Vector3(thePlayer.transform.position.x, actualShift, thePlayer.transform.position.z);
		
		// The sprite flips only when the facing changes, and only in state 0 or in "stairway1".
		if (Globe.state == 0 || Application.loadedLevelName == "stairway1") {
			if (rememberDir != 0) {
				if (rememberDir != direction) {
					anim.FlipX();
				}	
			}
			
			rememberDir = direction;
			
		}

		if (state != myState) {
			state = myState;	
			string play = Globe.gender + state + extraToName;
			anim.Play(play);
			// The clip is restarted only when the state changes. Its speed follows walkSpeed; for
			// example, a walkSpeed of 7 gives 30 fps.
			anim.ClipFps = (PlatformerControllerMovement.walkSpeed / 7.0f) * 30.0f;
		}
	}
}
