using UnityEngine;

public class GlitchEat : MonoBehaviour {

	public float moveY = 0.05f;

	//the dissolve's glitch grid moves over its picture
	void Update () {
		transform.Translate(0.0f, moveY * Time.deltaTime * 60.0f, 0.0f);
	}
}
