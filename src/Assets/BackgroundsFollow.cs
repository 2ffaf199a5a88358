/*
 * Builds the scene's layered backdrop once, at start. It makes ten rows of faint animated glitch
 * tiles, a 12-by-2 grid of coloured wall pieces and an 11-by-10 grid of patterned wall tiles. Each
 * glitch row is gathered under an empty parent, spaced downward by yDist, given a BackgroundOne
 * set up with the player object and its row index, and added to Globe.cloudStack. Every wall piece
 * gets a Wallpaper component whose SetUp call receives the span its grid covers and a drift value.
 */
using UnityEngine;

public class BackgroundsFollow : MonoBehaviour
{
	private GameObject player;

	private float yDist;

	private void Start()
	{
		player = GameObject.Find("anim");
		yDist = -2f;
		float startX = -0.23f;
		// Rows start at y = i * yDist, so with yDist -2 they sit near 0, -2, ... -18, each with an
		// extra jitter of -0.09 to 0.08 from the integer Random.Range.
		for (int i = 0; i < 10; i++)
		{
			GameObject cloud = new GameObject();
			float offsetX = 0f;
			for (int j = 0; j < 6; j++)
			{
				// Integer Random.Range(1, 10) picks tile variants 1 through 9. Removing
				// GlitchPiece leaves the tile as scenery only.
				GameObject glitchGrid = (GameObject)Instantiate(Resources.Load("Glitch/glitchGrid" + Random.Range(1, 10)));
				Destroy(glitchGrid.GetComponent<GlitchPiece>());
				glitchGrid.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				glitchGrid.transform.position = cloud.transform.position + new Vector3(startX + offsetX, 0f, 0f);
				// Spacing is 0.19 plus an integer jitter of -4..3 hundredths, so neighbouring
				// tiles end up 0.15 to 0.22 apart.
				offsetX += 0.19f + Random.Range(-4, 4) * 0.01f;
				glitchGrid.transform.parent = cloud.transform;
				foreach (Transform item in glitchGrid.transform)
				{
					tk2dAnimatedSprite anim = item.GetComponent<tk2dAnimatedSprite>();
					string clipName = "glitch" + Random.Range(5, 8) + "Anim";
					// The clip number is 5, 6 or 7. The clip only plays if the sprite's library
					// has it, but the dim alpha is applied either way.
					if (anim.GetClipByName(clipName) != null)
					{
						anim.PlayFromFrame(clipName, Random.Range(1, 14));
					}
					anim.color = new Color(1f, 1f, 1f, 0.2f);
				}
			}
			// Tiles were placed around the parent's origin, so translating the parent afterwards
			// moves the whole row into place, pushed back to z 35.
			cloud.transform.Translate(new Vector3(0f, i * yDist + Random.Range(-9, 9) * 0.01f, 35f));
			cloud.transform.localScale = new Vector3(30f, 30f, 10f);
			cloud.AddComponent<BackgroundOne>();
			cloud.GetComponent<BackgroundOne>().SetupBackOne(player, i, yDist);
			Globe.cloudStack.Add(cloud);
		}
		float colorAlpha = 0.45f;
		float colorHeight = 29f;
		for (int l = 0; l < 12; l++)
		{
			for (int m = 0; m < 2; m++)
			{
				GameObject wallColor = (GameObject)Instantiate(Resources.Load("wallPatternColor"));
				wallColor.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, colorAlpha);
				wallColor.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				// Columns run from x -10 in steps of 3.388. The two rows sit at y -35 and -6
				// (colorHeight 29 apart), and the SetUp span of -58 covers both rows.
				wallColor.transform.position = new Vector3(-10f + l * 3.388f, -35f + colorHeight * m, 44f);
				wallColor.AddComponent<Wallpaper>();
				wallColor.GetComponent<Wallpaper>().SetUp(0f, -colorHeight * 2f, 35f, false, -0.07f);
			}
		}
		float patternAlpha = 0.2f;
		float startPatternX = -19f;
		int columns = 10;
		int rows = 11;
		float patternX = startPatternX;
		float patternWidth = 9.372f;
		float patternY = 80f;
		// Each vertical step equals the tile width, so the cells are square. Starting at y 80, the
		// eleventh row lands at 80 - 10 * 9.372 = -13.72, and the span passed to SetUp is 11 *
		// -9.372 = -103.092.
		float stepY = -patternWidth;
		for (int row = 0; row < rows; row++)
		{
			for (int column = 0; column < columns; column++)
			{
				GameObject pattern = (GameObject)Instantiate(Resources.Load("wallPattern1"));
				pattern.transform.position = new Vector3(patternX, patternY, 25f);
				pattern.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, patternAlpha);
				pattern.transform.localScale = new Vector3(0.655022f, 0.655022f, 1f);
				pattern.AddComponent<Wallpaper>();
				pattern.GetComponent<Wallpaper>().SetUp(0f, stepY * rows, 55f, false, -0.09f);
				patternX += patternWidth;
			}
			// X resets at the end of each row so every row starts at the same left edge.
			patternX = startPatternX;
			patternY += stepY;
		}
	}
}
