using UnityEngine;

public class Package : MonoBehaviour
{
	private float runX;
	private float runY;
	private GameObject player;

	//one package of the stairway: Manage lays out two runs of them, the second a whole run up
	public void SetUp(int i, int extra, float xDist, float yDist)
	{
		// A run is figuresInRoomLength steps: 10 steps of yDist 2 give runY 20, so a package more
		// than 20 away jumps 40.
		runX = Manage.figuresInRoomLength * xDist;
		runY = Manage.figuresInRoomLength * yDist;
		player = GameObject.Find("capsule_controller");
	}

	//the stairs are endless: a package left more than a run behind moves two runs the other way
	void Update()
	{
		// Nothing moves before SetUp, and a zero run would divide by zero.
		if (player == null || runY == 0f) {
			return;
		}
		float runsAway = (transform.position.y - player.transform.position.y) / runY;
		if (runsAway > 1f) {
			transform.position = transform.position - new Vector3(2f * runX, 2f * runY, 0f);
		}
		else if (runsAway < -1f) {
			transform.position = transform.position + new Vector3(2f * runX, 2f * runY, 0f);
		}
	}
}
