/*
 * Once at start, scales this object's width by how far the screen's aspect ratio is from a fixed
 * reference ratio; near matches are left alone.
 */
using UnityEngine;

public class HoleAspectRatio : MonoBehaviour {

	void Start()
	{
		float hardAspect = (float)Screen.width/(float)Screen.height;
		float mainAspectRatio = 1.7777778f; 

		if (Mathf.Abs(hardAspect - mainAspectRatio) > .05f) {
			// For example, 1920x1200 gives 1.6, which differs by about 0.18, so x scale is
			// multiplied by 1.6/1.7777778, about 0.9.
			float reScaleFactor = (hardAspect  / mainAspectRatio) * transform.localScale.x;
			
			transform.localScale = new Vector3(reScaleFactor,transform.localScale.y, transform.localScale.z);
		}
	}
}
