/*
 * Sets the sprite's alpha to 0.1 and moves it up 0.01 each frame, not scaled by time. Above y 40
 * it jumps down 80, so it wraps between about -40 and 40.
 */
using UnityEngine;

public class SkyElement : MonoBehaviour {
	
	float speed;
	
	// Use this for initialization
	void Start () {
		speed = 0.01f;
		float red = GetComponent<tk2dSprite>().color.r;
		float green = GetComponent<tk2dSprite>().color.g;
		float blue = GetComponent<tk2dSprite>().color.b;
		Color newColor = new Color(red, green, blue, 0.1f);
		GetComponent<tk2dSprite>().color = newColor;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(0,speed,0);
		if (transform.position[1] > 40) {
			transform.Translate(0,-80,0);	
		}
	}
}
