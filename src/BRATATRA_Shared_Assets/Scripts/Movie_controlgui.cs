/*
 * Plays the key set's sprite clip, named with the end suffix unless the key set is dpad.
 */
using UnityEngine;

public class Movie_controlgui : MonoBehaviour {
	public string end="UpDown";
	void Start () {
		if(Globe.keySet=="dpad"){
			end=string.Empty;
		}
		
		string frame=Globe.keySet+end;
		tk2dAnimatedSprite anim=GetComponent<tk2dAnimatedSprite>();
		// Key sets with no matching clip are skipped.
		if(anim.GetClipByName(frame)!=null){
		anim.Play(frame);
		}
			
	}
}
