using UnityEngine;

public class Wallpaper : MonoBehaviour
{
	private float shiftX;
	private float shiftY;
	private float farthest;
	private bool paralax;
	private float drift;
	private GameObject view;

	//a tile of wall pattern: when it gets farther than tfarthest above the view it moves by the whole wall
	//(tshiftX, tshiftY, downward), and back when it falls that far behind below; a tile with Paralax moves with the view
	//already, so only a tile without it drifts
	public void SetUp(float tshiftX, float tshiftY, float tfarthest, bool tparalax, float tdrift)
	{
		shiftX = tshiftX;
		shiftY = tshiftY;
		farthest = tfarthest;
		paralax = tparalax;
		drift = tdrift;
		view = GameObject.Find("capsule_controller");
	}

	void Update()
	{
		if (view == null) {
			return;
		}
		if (!paralax) {
			transform.Translate(0f, drift * Time.deltaTime * 60f, 0f);
		}
		float above = transform.position.y - view.transform.position.y;
		if (above > farthest) {
			transform.position = transform.position + new Vector3(shiftX, shiftY, 0f);
		}
		else if (above < farthest + shiftY) {
			transform.position = transform.position - new Vector3(shiftX, shiftY, 0f);
		}
	}
}
