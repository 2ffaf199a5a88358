using UnityEngine;

public class GuiHallwayPuzzle : MonoBehaviour {

	public int stairwasdCount;

	//the stairway's movement hint shows until the player first moves left or right
	void Update () {
		if (stairwasdCount <= 9050 && Input.GetAxisRaw("Horizontal") != 0) {
			stairwasdCount = 9051;
			gameObject.AddComponent<FadeDown>();
			gameObject.GetComponent<FadeDown>().InitIt(0.02f,0,1,0.5f);
		}
	}
}
