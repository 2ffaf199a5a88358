/*
 * Spawns an endless stream of decorative cards beneath the player. Each CreateIt run builds one
 * enlarged card with a bubble animation and a random feeling word. It swaps CardHandle for
 * CardDummyCollect, parents the card under CollectablesParent, and then starts the next run.
 */
using UnityEngine;
using System.Collections;


public class InfiniteCollectables : MonoBehaviour {

	GameObject			thePlayer;
	GameObject			cParent;

	/// <summary>
	/// Shared by all instances, so successive cards step slightly deeper, wrapping to zero once
	/// past 1.
	/// </summary>
	static float		zOffset = 0;

	int					variation;

	void Start () {

		if (Globe.beep1 == null) 
		{
			Globe.beep1 = (GameObject)Instantiate(Resources.Load("beep1Object")) ;
		}

		thePlayer = GameObject.Find("capsule_controller");
		cParent = GameObject.Find ("CollectablesParent");

		StartCoroutine (CreateIt (1));

	}

	IEnumerator CreateIt (float waitTime) {

		yield return new WaitForSeconds(waitTime);

			GameObject card = (GameObject)Instantiate(Resources.Load("cardA")) ;
			tk2dAnimatedSprite anim = card.GetComponent<tk2dAnimatedSprite>();
			
			string bubble = "bubble";
			string num = "1";

			string firstNum = "0";

		if (Random.Range(0,2) == 1)
		{
			firstNum = "3";
		}

		// Clip names are bubble, then 0 or 3, then the variation. Variation starts at 0, so the
		// first clip is bubble00 or bubble30; after that it cycles 1 to 5.
		num = firstNum + variation;
		variation++;

		if (variation > 5)
		{
			variation = 1;

		}

		// Plays only when the sprite has a clip of that name.
		if (anim.GetClipByName(bubble+num) != null) anim.Play(bubble+num);
		
			card.transform.position = thePlayer.transform.position;
			card.transform.Translate(Random.Range(-15,15), -11, zOffset);

		zOffset += 0.1f;
		if (zOffset > 1) zOffset = 0;

			float sizeUp = 5;
			card.transform.localScale = new Vector3 (card.transform.localScale[0] * sizeUp, card.transform.localScale[1] * sizeUp, card.transform.localScale[2] * sizeUp);

			Destroy (card.GetComponent<CardHandle>());

			card.AddComponent<CardDummyCollect>();

		string feeling = "Wisdom";
		// The integer overload returns 0, 1 or 2, so each of the three feelings is equally likely.
		float randFeeling = Random.Range(0,3);
		if (randFeeling == 1) feeling = "Love";
		if (randFeeling == 2) feeling = "Hate";

			foreach (Transform child in card.transform)
			{
		
				tk2dTextMesh textMesh = child.GetComponent<tk2dTextMesh>();

				textMesh.text = feeling;

				textMesh.Commit();
		
			}

			card.transform.parent = cParent.transform;

			// Each run schedules the next, making roughly 25 cards per second for as long as the
			// object lives.
			StartCoroutine (CreateIt (0.04f));
}

}
