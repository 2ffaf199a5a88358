/*
 * Makes one we-bar figure hop per Hop call: over 20 frame-steps its local height follows a half
 * sine peaking 0.05 above the position InitIt saved, so InitIt must come first.
 */
using UnityEngine;

public class We : MonoBehaviour
{
	private Vector3 restPosition;
	private float hopCount = -1f;
	private float hopLength = 20f;
	private float hopHeight = 0.05f;

	//each figure stands in its row of the we-bar
	public void InitIt()
	{
		restPosition = transform.localPosition;
	}

	public void Hop()
	{
		hopCount = 0f;
	}

	void Update()
	{
		if (hopCount < 0f) {
			return;
		}
		hopCount += Time.deltaTime * 60f;
		float up = Mathf.Sin(hopCount / hopLength * Mathf.PI) * hopHeight;
		if (hopCount >= hopLength) {
			up = 0f;
			hopCount = -1f;
		}
		transform.localPosition = restPosition + new Vector3(0f, up, 0f);
	}
}
