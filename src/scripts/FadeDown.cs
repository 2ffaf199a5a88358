/*
 * Fades one component's alpha on its GameObject after a delay, then removes itself. InitIt sets
 * the delay, rate, target type and grey level. Update counts in sixtieths of a second and, once
 * past waitTime, lowers the alpha each frame and writes it to the component the type selects.
 */
using UnityEngine;

public class FadeDown : MonoBehaviour {

private float count = 0.0f;
private int waitTime;
private int myType = 0;
private float tAlpha = 1.0f;
private float increaseAmount = 0.005f;
private float myColor = 0.5f;
	public void InitIt(float aincreaseAmount, int awaitTime,int atype,float acolor){
		count = 0.0f;
		waitTime = awaitTime;
		myType = atype;
		increaseAmount = aincreaseAmount;
		myColor = acolor;
		// Type 1 in scenes whose name contains "cards" starts from the texture's current alpha
		// rather than 1. Otherwise tAlpha is left as it was, so a repeat call continues from the
		// faded value.
		if (myType==1 && Application.loadedLevelName.Contains ("cards") ){
			tAlpha = gameObject.GetComponent<GUITexture>().color.a;
		}
	}

	// Update is called once per frame
	void Update () {
		count += Time.deltaTime*60.0f;
		if (count>waitTime){
			// Alpha drops by increaseAmount times 63 per second. At the default 0.005 that is
			// 0.315 a second, so a fade from 1 to 0 takes about 3.2 seconds.
			tAlpha -= increaseAmount*Time.deltaTime*63.0f;
			if (myType==0){
				float betaR = gameObject.GetComponent<tk2dSprite>().color.r;
				float betaG = gameObject.GetComponent<tk2dSprite>().color.g;
				float betaB = gameObject.GetComponent<tk2dSprite>().color.b;
				Color betaNew = new Color(betaR,betaG,betaB,tAlpha);
				transform.GetComponent<tk2dSprite>().color = betaNew;
				foreach (Transform child in transform) {
					// Every direct child must have a tk2dTextMesh.
					child.GetComponent<tk2dTextMesh>().color = betaNew;
					child.GetComponent<tk2dTextMesh>().Commit();
				}
			} else if (myType==1){ 
				// Types 1, 2 and 4 replace the colour with grey myColor, while types 0, 3 and 5
				// keep the existing RGB.
				transform.GetComponent<GUITexture>().color = new Color(myColor,myColor,myColor,tAlpha);
			} else if (myType==2){ 
				transform.GetComponent<GUIText>().material.color = new Color(myColor,myColor,myColor,tAlpha);
			} else if (myType==3){
				float betaR = gameObject.GetComponent<tk2dTextMesh>().color.r;
				float betaG = gameObject.GetComponent<tk2dTextMesh>().color.g;
				float betaB = gameObject.GetComponent<tk2dTextMesh>().color.b;
				Color betaNew = new Color(betaR,betaG,betaB,tAlpha);
				transform.GetComponent<tk2dTextMesh>().color = betaNew; 
				transform.GetComponent<tk2dTextMesh>().Commit();
			} else if (myType==4){
				transform.GetComponent<MeshRenderer>().material.color = new Color(myColor,myColor,myColor,tAlpha);
				print (tAlpha);
			} else if (myType==5){
				float betaR = gameObject.GetComponent<tk2dAnimatedSprite>().color.r;
				float betaG = gameObject.GetComponent<tk2dAnimatedSprite>().color.g;
				float betaB = gameObject.GetComponent<tk2dAnimatedSprite>().color.b;
				Color betaNew = new Color(betaR,betaG,betaB,tAlpha);
				transform.GetComponent<tk2dAnimatedSprite>().color = betaNew; 
			}
			// Only this component is destroyed; the object keeps the last alpha, which can be
			// slightly below zero.
			if (tAlpha<=0) {
				DestroyObject(gameObject.GetComponent<FadeDown>()); // Prevent Code in the Final Beat function from being called multiple times
			}
		}
	}
}
