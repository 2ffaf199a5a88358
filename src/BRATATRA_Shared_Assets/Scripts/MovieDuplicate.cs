/*
 * Clones its own object num times, each clone 200 units further along z and parented to it. After
 * a random delay under a second, each clone starts a clip named from a static counter that every
 * instance shares.
 */
using UnityEngine;
using System.Collections;

public class MovieDuplicate : MonoBehaviour {
	public int num=3;
	static int choice =0;
	static int count=0;
	void Start () {
	for(int i=1; i<=num; i++){//don't know why but one was not showing up
	GameObject figure=(GameObject) Instantiate(gameObject, transform.position+new Vector3(0*i, 0, 200*i), transform.rotation);
	// Removing this component from each clone stops the clones from cloning again in their own
	// Start.
	DestroyImmediate(figure.GetComponent<MovieDuplicate>());
	figure.transform.parent=transform;
	tk2dAnimatedSprite anim=figure.GetComponent<tk2dAnimatedSprite>();
	StartCoroutine(Sprite(Random.Range(0f, 1f), anim));
	}
	}
	IEnumerator Sprite(float waitTime, tk2dAnimatedSprite anim){
		yield return new WaitForSeconds(waitTime);
		string sprite="figure"+choice+"z";
		
		if(anim.GetClipByName(sprite)!=null){
		anim.Play(sprite);		
		}
		choice+=1;
		// The shared counter skips 45 to 100 and wraps from 119 back to 1.
		if(choice==45){
			choice=101;
		}
		if(choice==120){
			choice=1;
		}
		count+=1;
		print (count);
	}
	
	
}
