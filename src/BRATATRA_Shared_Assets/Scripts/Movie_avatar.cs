using UnityEngine;

public class Movie_avatar : MonoBehaviour {
/*
This is the controller for the avatar (player's) little guy running, jumping, in the credits. It uses
the rudimentary code from Wakey Wakey, Boy's End script, GammaSpeedAnimation, but with limits and randomness
The threshold, force amount, and backspeed constants were adjusted to match the audio file
*/
	float count=0;
	int threshold=180;
	tk2dAnimatedSprite anim;
	bool jumping;
	float backSpeed=0.6f;
	float Yspot;
	GameObject backOne;
	void Start () {
		
		anim=GameObject.Find("avatar").GetComponent<tk2dAnimatedSprite>();
		string sprite=Globe.gender+"Run";
		anim.Play(sprite);
		Yspot=transform.position.y;
		backOne=GameObject.Find("a_hold");
		backSpeed=1f;
	}
	void Update () {
		if(jumping){
			float checkYspot=transform.position.y-Yspot;
			if(checkYspot<0.5){
			string sprite=Globe.gender+"Run";
			anim.Play(sprite);
			jumping=false;
			count=0;
			}
			
		}
		count+=Time.deltaTime*60f;
		if(count>threshold && !jumping){
			//leave this stuff alone, some of it is too fast but speed makes it seem finely choregraphed
			transform.Translate(0, 1, 0);
			rigidbody.AddForce(Vector3.up*Random.Range(100000, 200000));
			string sprite=Globe.gender+"Jump";
			anim.Play(sprite);
			threshold=Random.Range(160, 1000);
			jumping=true;
		}
		backOne.transform.Translate(-backSpeed*Time.deltaTime*60, 0,0);
		if(backSpeed<2){
		backSpeed+=0.00033f*Time.deltaTime*60;
		}
	}
}
