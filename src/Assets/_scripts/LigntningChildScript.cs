/*
 * Hides the cover and lightning objects at start, then after ten seconds flashes them by swapping
 * which one renders, using a chain of coroutines where each step schedules the next.
 */
using UnityEngine;
using System.Collections;
	
public class Lightning : MonoBehaviour {
	
	GameObject theCover;
	GameObject theLightning;
	
	// Use this for initialization
	void Start () {
		
		theCover = GameObject.Find ("cover");
		// Both start hidden, so the first flash step takes the else branch and shows the cover
		// first.
		theCover.renderer.enabled = false;
		theLightning = GameObject.Find ("lightning");
		theLightning.renderer.enabled = false;
		
		StartCoroutine(DoIt(10.0f));
	}
	
	IEnumerator DoIt(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		// Int Random.Range excludes its upper bound, so this gives an even count from 16 to 38,
		// and the swaps come in cover-then-lightning pairs.
		StartCoroutine(FlashIt(0.1f,2 * Random.Range(8,20)));
		
	}
	
	IEnumerator FlashIt(float waitTime, int cycle) {
		
		yield return new WaitForSeconds(waitTime);
		
		if (theCover.renderer.enabled == true) {
			theCover.renderer.enabled = false;
			theLightning.renderer.enabled = true;
		}
		else {
			theCover.renderer.enabled = true;
			theLightning.renderer.enabled = false;	
		}
		
		cycle--;
		
		if (cycle > 0) {
			// Random.Range(5,10) yields 5 to 9, so later gaps are 0.05 to 0.09 seconds.
			StartCoroutine(FlashIt(Random.Range(5,10) * 0.01f ,cycle));
		}
		else {
			// Both objects end hidden, matching the state before the flashes.
			theCover.renderer.enabled = false;
			theLightning.renderer.enabled = false;
		}
	}		
}
