/*
 * Plays the bar's swallow clip when asked, then on that clip's completion switches to the wait
 * clip and drops the callback; a missing clip leaves the animation as it was.
 */
using UnityEngine;

public class WeBarCards : MonoBehaviour {

	private tk2dAnimatedSprite anim;

	void Awake() {
		anim = GetComponent<tk2dAnimatedSprite>();
	}

	//the we-bar swallows the cards that were not kept
	public void StartSwallow() {
		if (anim.GetClipByName("weBarSwallow") != null) {
			anim.Play("weBarSwallow");
			anim.animationCompleteDelegate = SwallowCompleteDelegate;
		}
	}

	private void SwallowCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
		if (anim.GetClipByName("weBarWait") != null) {
			anim.Play("weBarWait");
			anim.animationCompleteDelegate = null;
		}
	}
}
