/*
 * Destroys its own GameObject five seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class DeleteMeSoon : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(DeleteMe(5.0f));
	}

	IEnumerator DeleteMe(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Destroy(transform.gameObject);
	}
}
