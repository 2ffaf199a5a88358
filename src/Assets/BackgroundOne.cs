using UnityEngine;

public class BackgroundOne : MonoBehaviour
{
	private GameObject player;

	private float rowHeight;

	//one row of the glitch grid, that follows the player
	public void SetupBackOne(GameObject tplayer, int i, float yDist)
	{
		player = tplayer;
		// Abs, because BackgroundsFollow passes a negative yDist (-2).
		rowHeight = Mathf.Abs(yDist);
	}

	//a row left more than five rows behind moves ten rows the other way
	private void Update()
	{
		float away = transform.position.y - player.transform.position.y;
		if (away > 5f * rowHeight)
		{
			// Ten rows is the stack BackgroundsFollow builds: with 2-unit rows, a row 10.5 above
			// drops 20.
			transform.Translate(0f, -10f * rowHeight, 0f, Space.World);
		}
		else if (away < -5f * rowHeight)
		{
			transform.Translate(0f, 10f * rowHeight, 0f, Space.World);
		}
	}
}
