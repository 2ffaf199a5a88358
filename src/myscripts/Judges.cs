/*
 * Any key press loads the aConfig scene.
 */
using UnityEngine;

public class Judges : MonoBehaviour {

	void Update () {
		if (Input.anyKeyDown) {
			Application.LoadLevel ("aConfig");
		}

	}
}
