/*
 * A jump pad that launches the player when the player's collider enters its trigger. It sets the
 * controller's bounce flag if the player is above it, refreshes the jump button time, and plays a
 * jump clip with a pitched sound. When speed is positive the pad slides along its local x axis.
 * Once it passes -edge while dir is -1, it plays a "Left" clip, and the animation-complete
 * callbacks then snap it to +edge, play "Right", and return it to sliding. state is 0 while
 * waiting or sliding, 1 during the Left clip and 2 during the Right clip.
 */
using UnityEngine;

public class Bouncer : MonoBehaviour
{
	public float speed = 5f;

	public int dir = 1;

	public bool isOn = true;

	public float edge = 0.8f;

	public string jumpPadName = "pulseFill";

	/// <summary>
	/// The value -1000 means no offset; any other value shifts the pad that far along x when it
	/// starts.
	/// </summary>
	public float rand;

	private GameObject aBouncer;

	private int state;

	private GameObject jumpPad;

	private tk2dAnimatedSprite anim;

	private void Start()
	{
		if (!isOn)
		{
			Destroy(gameObject);
		}
		if (rand != -1000f)
		{
			transform.Translate(rand, 0f, 0f);
		}
		// If several children contain "pulse", the last one found becomes the jump pad.
		foreach (Transform item in transform)
		{
			if (item.name.Contains("pulse"))
			{
				jumpPad = item.gameObject;
			}
		}
		if (jumpPad != null)
		{
			anim = jumpPad.GetComponent<tk2dAnimatedSprite>();
			string clipName = jumpPadName + "Wait";
			if (anim.GetClipByName(clipName) != null)
			{
				// Moving pads start their wait clip at frame 1, while still pads start at a random
				// frame from 0 to 19, so stationary pads animate out of step with each other.
				int startFrame = Random.Range(0, 20);
				if (speed > 0f)
				{
					startFrame = 1;
				}
				anim.PlayFromFrame(clipName, startFrame);
			}
		}
		// Hides this object's own mesh so only the child pad sprite shows.
		GetComponent<MeshRenderer>().enabled = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (Globe.bouncersOn && other.name == "capsule_controller" && other.GetComponent<PlatformerController>().canControl)
		{
			// Index 1 is the y component; a bounce is flagged only when the player's centre is
			// above the pad's centre.
			if (other.transform.position[1] > transform.position[1])
			{
				other.GetComponent<PlatformerController>().jump.bounceIt = true;
			}
			other.GetComponent<PlatformerController>().jump.lastButtonTime = Time.time;
			// The jump clip and sound only fire in state 0, so a pad in the middle of its
			// Left/Right wrap stays silent.
			if (jumpPad != null && state == 0)
			{
				string clipName = jumpPadName + "Jump";
				if (anim.GetClipByName(clipName) != null)
				{
					anim.Play(clipName);
					anim.animationCompleteDelegate = HitCompleteDelegate;
				}
				GameObject jumpSound = (GameObject)Instantiate(Resources.Load("jumpSound"));
				jumpSound.GetComponent<AudioSource>().pitch = 1f + Random.Range(-8, 12) * 0.02f;
				jumpSound.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Runs when the jump clip finishes and puts the pad back on its wait clip.
	/// </summary>
	private void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		string clipName = jumpPadName + "Wait";
		if (anim.GetClipByName(clipName) != null)
		{
			anim.Play(clipName);
		}
	}

	/// <summary>
	/// After the Left clip, the pad reappears at +edge, plays Right, and enters state 2 until that
	/// clip ends.
	/// </summary>
	private void LeftCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		string clipName = jumpPadName + "Right";
		if (anim.GetClipByName(clipName) != null)
		{
			anim.Play(clipName);
			anim.animationCompleteDelegate = RightCompleteDelegate;
		}
		// Only x is reset; the local y and z stay as they were.
		transform.localPosition = new Vector3(edge, transform.localPosition[1], transform.localPosition[2]);
		state = 2;
	}

	/// <summary>
	/// Ends the wrap cycle: the pad goes back to waiting, and state 0 lets Update resume sliding.
	/// </summary>
	private void RightCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		string clipName = jumpPadName + "Wait";
		if (anim.GetClipByName(clipName) != null)
		{
			anim.Play(clipName);
			anim.animationCompleteDelegate = HitCompleteDelegate;
		}
		state = 0;
	}

	private void Update()
	{
		if (speed > 0f)
		{
			switch (state)
			{
			case 0:
			{
				float x = speed * dir;
				transform.Translate(x * Time.deltaTime, 0f, 0f, Space.Self);
				// Only leftward travel is checked against -edge; the pad then continues from +edge
				// in the same direction.
				if (dir == -1 && transform.localPosition[0] < -edge)
				{
					state = 1;
					string clipName = jumpPadName + "Left";
					if (anim != null && anim.GetClipByName(clipName) != null)
					{
						anim.Play(clipName);
						anim.animationCompleteDelegate = LeftCompleteDelegate;
					}
				}
				break;
			}
			// States 1 and 2 hold the pad still while the animation callbacks take over.
			case 1:
				break;
			case 2:
				break;
			}
		}
	}
}
