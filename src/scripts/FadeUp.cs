/*
 * Fades an object in: after waitTime frame-steps, alpha climbs by increaseAmount per step up to
 * maxAlpha, and once there the component removes itself, leaving its object. Type 0 keeps the
 * colour of a tk2dSprite and of each child's tk2dTextMesh and sets their alpha; type 1 sets a
 * GUITexture to grey of brightness myColor.
 */
using UnityEngine;

public class FadeUp : MonoBehaviour {

private float count = 0.0f;
private int waitTime;
private int myType = 0;
private float tAlpha = 0.0f;
private float increaseAmount = 0.005f;
private float myColor = 0.5f;
private float maxAlpha = 1.0f;
	public void InitIt(float aincreaseAmount, int awaitTime, int atype, float acolor, float amax){
		count = 0.0f;
		waitTime = awaitTime;
		myType = atype;
		increaseAmount = aincreaseAmount;
		myColor = acolor;
		maxAlpha = amax;
	}

	// Update is called once per frame
	void Update () {
		count += Time.deltaTime*60.0f;
		if (count>waitTime){
			// Not reset by InitIt, so a second InitIt carries on from the alpha already reached.
			tAlpha += increaseAmount*Time.deltaTime*63.0f;
			if (tAlpha>maxAlpha) {
				tAlpha = maxAlpha;
			}
			if (myType==0){
				Color c = GetComponent<tk2dSprite>().color;
				Color betaNew = new Color(c.r,c.g,c.b,tAlpha);
				GetComponent<tk2dSprite>().color = betaNew;
				foreach (Transform child in transform) {
					// Every child must carry a tk2dTextMesh; Commit makes the new colour show.
					child.GetComponent<tk2dTextMesh>().color = betaNew;
					child.GetComponent<tk2dTextMesh>().Commit();
				}
			} else if (myType==1){
				GetComponent<GUITexture>().color = new Color(myColor,myColor,myColor,tAlpha);
			}
			if (tAlpha>=maxAlpha) {
				// Removes only this component; the object stays at full alpha.
				DestroyObject(this);
			}
		}
	}
}
