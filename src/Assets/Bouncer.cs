using System;
using UnityEngine;

public class Bouncer : MonoBehaviour
{
	public float speed = 5f;

	public int dir = 1;

	public bool isOn = true;

	public float edge = 0.8f;

	public string jumpPadName = "pulseFill";

	public float rand;

	private GameObject aBouncer;

	private int state;

	private GameObject jumpPad;

	private tk2dAnimatedSprite anim;

	private void Start()
	{
		if (!isOn)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (rand != -1000f)
		{
			transform.Translate(rand, 0f, 0f);
		}
		Transform parent = base.transform.parent;
		foreach (Transform item in base.transform)
		{
			if (item.name.Contains("pulse"))
			{
				jumpPad = item.gameObject;
			}
		}
		if (jumpPad != null)
		{
			anim = jumpPad.GetComponent<tk2dAnimatedSprite>();
			string text = jumpPadName + "Wait";
			if (anim.GetClipByName(text) != null)
			{
				int num = UnityEngine.Random.Range(0, 20);
				if (speed > 0f)
				{
					num = 1;
				}
				anim.PlayFromFrame(text, num);
			}
		}
		GetComponent<MeshRenderer>().enabled = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (Globe.bouncersOn && other.name == "capsule_controller" && other.GetComponent<PlatformerController>().canControl)
		{
			if (other.transform.position[1] > base.transform.position[1])
			{
				other.GetComponent<PlatformerController>().jump.bounceIt = true;
			}
			other.GetComponent<PlatformerController>().jump.lastButtonTime = Time.time;
			if (jumpPad != null && state == 0)
			{
				string text = jumpPadName + "Jump";
				if (anim.GetClipByName(text) != null)
				{
					anim.Play(text);
					anim.animationCompleteDelegate = HitCompleteDelegate;
				}
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("jumpSound"));
				gameObject.GetComponent<AudioSource>().pitch = 1f + (float)UnityEngine.Random.Range(-8, 12) * 0.02f;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	private void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		string text = jumpPadName + "Wait";
		if (anim.GetClipByName(text) != null)
		{
			anim.Play(text);
		}
	}

	private void LeftCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		string text = jumpPadName + "Right";
		if (anim.GetClipByName(text) != null)
		{
			anim.Play(text);
			anim.animationCompleteDelegate = RightCompleteDelegate;
		}
		base.transform.localPosition = new Vector3(edge, base.transform.localPosition[1], base.transform.localPosition[2]);
		state = 2;
	}

	private void RightCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		string text = jumpPadName + "Wait";
		if (anim.GetClipByName(text) != null)
		{
			anim.Play(text);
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
				float x = speed * (float)dir;
				transform.Translate(x * Time.deltaTime, 0f, 0f, Space.Self);
				float num = transform.localPosition[0];
				if (dir == -1 && num < 0f - edge)
				{
					state = 1;
					string text = jumpPadName + "Left";
					if (anim != null && anim.GetClipByName(text) != null)
					{
						anim.Play(text);
						anim.animationCompleteDelegate = LeftCompleteDelegate;
					}
				}
				break;
			}
			case 1:
				break;
			case 2:
				break;
			}
		}
	}
}
