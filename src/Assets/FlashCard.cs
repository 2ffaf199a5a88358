using UnityEngine;

public class FlashCard : MonoBehaviour {

	private float count;

	//the picked card's border pulses, starting from full
	public void InitIt() {
		count = 0f;
	}

	void Update() {
		count += Time.deltaTime * 60f;
		tk2dSprite border = GetComponent<tk2dSprite>();
		border.color = new Color(border.color.r, border.color.g, border.color.b, 0.6f + 0.4f * Mathf.Cos(count * 0.1f));
	}
}
