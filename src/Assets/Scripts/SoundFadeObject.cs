/*
 * Changes an AudioSource's volume by adjust per 60th of a second until the volume passes goal in
 * the direction of adjust. It then destroys itself and, if letGo is set, the sound's object too.
 */
using UnityEngine;

public class SoundFadeObject : MonoBehaviour {
	bool fadeIt, letGo;
	float adjust, goal;
	GameObject theSound;
	
	public void InitFade(float _adjust, float _goal, GameObject _theSound, bool _letGo){
		adjust = _adjust;
		goal = _goal;
		theSound = _theSound;
		fadeIt = true;
		letGo = _letGo;
	}
	
	void Update () {
		if (fadeIt && theSound != null){
			theSound.GetComponent<AudioSource>().volume += adjust*Time.deltaTime*60;
			fadeIt = false;
			if (adjust > 0){
				if (theSound.GetComponent<AudioSource>().volume < goal){
					fadeIt = true;
				}
			}else {
				if (theSound.GetComponent<AudioSource>().volume > goal){
					fadeIt = true;
				}
			}
			if (fadeIt == false){
				if (letGo){
					Destroy (theSound);
				}
				Destroy (gameObject);
			}
		}		
	}
}
