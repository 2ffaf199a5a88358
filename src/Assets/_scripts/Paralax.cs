/*
 * Moves this object against the camera's motion each frame, scaled by xMove and yMove, to make a
 * parallax layer. Each frame it takes the camera's change since the last frame from xOld and yOld.
 * With moveOnView set, the shift is skipped while the object is more than 25 units above or below
 * the player.
 */
using UnityEngine;

public class Paralax : MonoBehaviour {

	public float xMove = 0.1f;
	public float yMove = 0.1f;
	
	float xOld;
	float yOld;
	
	GameObject theCamera;
	public bool moveOnView;
	GameObject player;
	
	// Use this for initialization
	void Start () {
		StartIt(xMove, yMove);
	}
	
	/// <summary>
	/// Public so the scale factors can be reset, which also resets the baseline to the camera's
	/// current position.
	/// </summary>
	public void StartIt(float _xMove, float _yMove) {
		xMove = _xMove;
		yMove = _yMove;
		theCamera = GameObject.Find ("Main_Camera");
		xOld = theCamera.transform.position[0];
		yOld = theCamera.transform.position[1];
		player = GameObject.Find ("capsule_controller");
	}
	
	// Update is called once per frame
	void Update () {
		
		bool goParalax = true;
		
		if (moveOnView) {
			float distH = transform.position[1] - player.transform.position[1];
			if (Mathf.Abs(distH) > 25f) {
				goParalax = false;
			}
		}
		
		if (goParalax == true) {
			// If the camera moves right by 2, horz is -2, so with xMove 0.1 the object shifts by
			// -0.2.
			float horz = xOld - theCamera.transform.position[0];
			float vert = yOld - theCamera.transform.position[1];
			transform.Translate(horz * xMove, vert * yMove, 0);	
		}
		
		// Updated even when the shift was skipped, so the layer doesn't jump by all the camera
		// motion it missed once it resumes.
		xOld = theCamera.transform.position[0];
		yOld = theCamera.transform.position[1];
		
	}
}
