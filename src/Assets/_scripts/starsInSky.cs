/*
 * Scatters a grid of star_sky prefabs, xNum by yNum, at scale 0.1, spaced xSpace by ySpace from
 * the bottom-left corner, with each star jittered by up to xSpaceRan and ySpaceRan. Every star is
 * parented to the main camera so it moves with the view.
 */
using UnityEngine;

public class starsInSky : MonoBehaviour {

	public int xLeftCorner = -20;
	public int yBottomCorner = -30;
	public int xNum = 20;
	public int yNum = 20;
	public int xSpace = 10;
	public int ySpace = 10;
	public float xSpaceRan = 3.0f;
	public float ySpaceRan = 3.0f;
	public int z = 180;

	// Use this for initialization
	void Start () {
		GameObject mainCamera = GameObject.Find ("Main_Camera");
		int startX = xLeftCorner;
		int startY = yBottomCorner;

		for (int y=0; y < yNum; y++) {
			for (int x=0; x < xNum; x++) {
				GameObject sky = (GameObject) Instantiate(Resources.Load("cloud/star_sky"));
				float scale = 0.1f;
				sky.transform.localScale = new Vector3(scale, scale, scale);
				// With the defaults, the columns start at x from -20 to 170 before jitter, and
				// depth is fixed at z.
				sky.transform.position = new Vector3(startX + Random.Range(0.0f, xSpaceRan), startY + Random.Range(0.0f, ySpaceRan), z);
				// The position is set before parenting, so it is a world position that parenting
				// keeps.
				sky.transform.parent = mainCamera.transform;
				startX += xSpace;
			}
			// X resets to the left edge for each new row, while y moves up one row.
			startX = xLeftCorner;
			startY += ySpace;
		}
	}
}
