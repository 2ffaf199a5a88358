/*
 * Builds a background on Start: ten rows of twenty-seven spheres or cloud sprites, each given a
 * Paralax component whose factor rises by row. Rows grow larger, step up and back, and cycle
 * through five inspector colours unless colours are random.
 */
using UnityEngine;

public class CreateParalaxElements : MonoBehaviour {

	public int spriteType;
	public int randomX;
	
	public Color color1;
	public Color color2;
	public Color color3;
	public Color color4;
	public Color color5;

	public bool colorRandom;
    private GameObject theCamera;
	public float sizeChange = 1.4f;
	public float xChange = 0.02f;
	public float parallaxInc = 0.09f;

	/// <summary>
	/// Only slots 1 to 5 are filled; the row index and Random.Range(1, 6) both stay in that range.
	/// </summary>
	private Color[] colors = new Color[6];
	private float xStart = -50.0f;
	private float yStart = -27.0f;
	public float zStart = 20.0f;
	public float size = 2.0f;
	public float xFactor = 1.0f;
	public float yFactor = 1.0f;
	
	void Start()
	{
		colors[1] = color1;
		colors[2] = color2;
		colors[3] = color3;
		colors[4] = color4; 
		colors[5] = color5;
	
		float x = xStart;
		float y = yStart;
		float z = zStart;
		GameObject element = new GameObject();
		int col = 1;
		for (int j = 1; j < 11; j++) {
			for (int i = 0; i < 27; i++) {
				Color colorUsed = colors[col];
				
				if (colorRandom) {
					colorUsed = colors[Random.Range(1, 6)];
				}
				if (spriteType == 0) {
					element = GameObject.CreatePrimitive(PrimitiveType.Sphere);
					element.renderer.material.color = colorUsed;
				}
                else if (spriteType == 1) {
					element = (GameObject)GameObject.Instantiate(Resources.Load("cloud/cloud1"));
					element.transform.GetComponent<tk2dSprite>().color = colorUsed;
				}

				element.transform.localScale = new Vector3(size, size, 1f);
				element.transform.position = new Vector3(x, y, z);
				element.AddComponent<Paralax>();
				// Both axes get the same factor; with parallaxInc 0.09, row 1 gets -0.71 and row
				// 10 gets 0.1.
				element.GetComponent<Paralax>().StartIt(-0.8f + j * parallaxInc, -0.8f + j * parallaxInc);
				// Spacing widens with row number and size, plus an integer jitter below randomX.
				x += (size + j) * xFactor + Random.Range(0, randomX);
			}
			// Size grows before y and z move, so each row's step uses the new, larger size.
			size *= sizeChange;
			x = xStart;
			y += size * yFactor;
			z += size;
			col++;
			if (col > 5) {
				col = 1;
			}
		}
	}
}
