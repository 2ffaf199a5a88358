/*
 * Eases its object toward a target point each physics step, and ends the move once it is close
 * enough or a time limit passes. InitIt must run first, because FixedUpdate acts only while state
 * is 1. The move ends by destroying the whole object, or by removing this component and/or moving
 * the object far off screen.
 */
using UnityEngine;

public class Scoot : MonoBehaviour {
	public int state;
	bool doDestroyScoot, doDestroyAll, doDisappear;
	Vector3 spot;
	float count;
	string myLevel;
	float distNum = 0.001f;
	float myTime;
	float factor = 1f;
	float fastThreshold;

	public void InitIt(Vector3 tspot, bool tdoDestroyScoot, bool tdoDestroyAll, bool tdoDisappear, float zOff, float tdist, float ttime){
		doDestroyScoot = tdoDestroyScoot;
		doDestroyAll = tdoDestroyAll;
		doDisappear = tdoDisappear;
		spot = tspot+ new Vector3 (0,0,zOff);
		myTime = ttime;
		state = 1;
		myLevel = Application.loadedLevelName;
		distNum = tdist;
	}
	public void InitIt(Vector3 tspot, bool tdoDestroyScoot, bool tdoDestroyAll, bool tdoDisappear, float zOff, float tdist, float ttime, float tfastThreshold){
		doDestroyScoot = tdoDestroyScoot;
		doDestroyAll = tdoDestroyAll;
		doDisappear = tdoDisappear;
		spot = tspot+ new Vector3 (0,0,zOff);
		myTime = ttime;
		state = 1;
		myLevel = Application.loadedLevelName;
		distNum = tdist;
		fastThreshold = tfastThreshold;
	}
	void FixedUpdate () {
		if (state == 1){
			// Counts 60ths of a second, so the 200 limit below ends the move after about 3.3
			// seconds even if the target is never reached; a scene change forces that limit at
			// once.
			count +=Time.deltaTime*60;
			if (myLevel != Application.loadedLevelName){
				count = 9999;
			}
			float dist = Vector3.Distance(transform.position, spot);
			if (fastThreshold != 0){
				// Inside fastThreshold the easing rate grows by 0.03 per step and stops just above
				// 5, which takes about 134 steps from 1.
				if (dist < fastThreshold && factor < 5){
					factor += 0.03f;
				}
			}
			transform.position = Vector3.Lerp(transform.position, spot, myTime*Time.deltaTime*60*factor);
			
		if (dist < distNum || count > 200){
				state = 2;
				if (doDestroyAll){
					DestroyObject(transform.gameObject);
				}
				else{
					if (doDestroyScoot){
						DestroyObject(this);
					}
					if (doDisappear){
						transform.Translate (-99999,99999,0);
					}
				}
			}
		}
	}
}
