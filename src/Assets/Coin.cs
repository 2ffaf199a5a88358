/*
 * A spawn point that, just after start, claims one unplaced card from CardHandle.theCards for its
 * feeling, or creates a fresh "cardA" on a first playthrough. It moves the card here, enlarges it,
 * and gives it bubble and border clips plus a faint radius sprite. Claimed cards are added to
 * Globe.roomCards, and the spawn point then shifts 1000 units aside. A card is eligible only while
 * its aChoice is 0, and SetupCard sets it to 1, so two spawn points never take the same card.
 */
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
	public int myFeeling;

	public float radiusDrift = 10f;

	public int multi;

	public float driftY;

	public int chapterCutoff;

	/// <summary>
	/// The value -1000 means the coin appears in every chapter. Any other value sends it far away
	/// in chapters that don't match.
	/// </summary>
	public int chapterOnly = -1000;

	private static int variation = 1;

	private void Start()
	{
		if (Globe.chapter != chapterOnly && chapterOnly != -1000)
		{
			transform.Translate(-9999f, 9999f, 0f);
		}
		StartCoroutine(FindMe(0.01f, multi));
	}

	private IEnumerator FindMe(float waitTime, int i)
	{
		yield return new WaitForSeconds(waitTime);
		if (!Globe.firstTime)
		{
			bool doIt = false;
			// A current category of -1000 skips the search entirely.
			if (Manage.currentCategory == -1000)
			{
				doIt = true;
			}
			// The search starts at index multi and walks upward. For example, with multi 2 in
			// chapter 1, index 2 is skipped by Exception and index 3 is taken if it holds an
			// unchosen card. Indexes up to Globe.feelingCount[myFeeling] inclusive are tried
			// before giving up with no card.
			while (!doIt)
			{
				if (CardHandle.theCards[myFeeling, i] != null)
				{
					GameObject card = CardHandle.theCards[myFeeling, i];
					if (card.GetComponent<CardHandle>().aChoice == 0 && !Exception(i))
					{
						SetupCard(card);
						Globe.roomCards.Add(card);
						doIt = true;
					}
				}
				i++;
				if (i > Globe.feelingCount[myFeeling])
				{
					doIt = true;
					Debug.Log("..I guess there are no more high cards in this feeling stack? We either just got Card 13 (which is good) or we end up with nothing?!");
				}
			}
		}
		else
		{
			GameObject dummyCard = (GameObject)Instantiate(Resources.Load("cardA"));
			SetupCard(dummyCard);
		}
		transform.Translate(-1000f, 0f, 0f);
	}

	private bool Exception(int i)
	{
		bool result = false;
		// Before chapter 3, card indexes 2, 5 and 6 are never placed by a coin.
		if (Globe.chapter < 3 && (i == 2 || i == 5 || i == 6))
		{
			result = true;
		}
		return result;
	}

	private void SetupCard(GameObject aCard)
	{
		aCard.GetComponent<CardHandle>().aChoice = 1;
		aCard.GetComponent<CardHandle>().driftY = driftY;
		aCard.GetComponent<CardHandle>().radiusDrift = radiusDrift;
		// Keeps the sprite's tint but forces it fully opaque.
		aCard.GetComponent<tk2dSprite>().color = new Color(aCard.GetComponent<tk2dSprite>().color.r, aCard.GetComponent<tk2dSprite>().color.g, aCard.GetComponent<tk2dSprite>().color.b, 1f);
		aCard.transform.position = transform.position;
		// Width and height grow sevenfold; depth is left unchanged.
		aCard.transform.localScale = new Vector3(aCard.transform.localScale.x * 7f, aCard.transform.localScale.y * 7f, aCard.transform.localScale.z);
		tk2dAnimatedSprite anim = aCard.GetComponent<tk2dAnimatedSprite>();
		string bubbleClip = ChooseBubbleAnim();
		if (anim.GetClipByName(bubbleClip) != null)
		{
			anim.Play(bubbleClip);
		}
		tk2dAnimatedSprite borderAnim = aCard.GetComponent<CardHandle>().myBorder.GetComponent<tk2dAnimatedSprite>();
		string borderClip = "bubbleBorder";
		if (Manage.currentCategory == 0 || Manage.currentCategory == 3)
		{
			// Random.Range(1, 3) gives 1 or 2, producing names like "bubbleBorder_3_2".
			borderClip = borderClip + "_" + Manage.currentCategory + "_" + Random.Range(1, 3);
		}
		if (borderAnim.GetClipByName(borderClip) != null)
		{
			borderAnim.Play(borderClip);
		}
		GameObject radius = (GameObject)Instantiate(Resources.Load("collectable_cardRadius"));
		radius.transform.position = aCard.transform.position;
		radius.transform.parent = aCard.transform;
		radius.transform.Translate(0f, 0f, -5f);
		// The ring scales with radiusDrift. The default of 10 gives a scale of 2.7, and it sits 5
		// units in front of the card.
		radius.transform.localScale = new Vector3(radiusDrift, radiusDrift, 1f) * 0.27f;
		float alpha = 0.03f;
		if (Manage.currentCategory == 0 || Manage.currentCategory == 3)
		{
			alpha = 0.1f;
		}
		radius.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, alpha);
		aCard.GetComponent<CardHandle>().radiusIt = radius;
	}

	/// <summary>
	/// variation is static, so it is shared by all coins. In categories 3 and 0, successive coins
	/// cycle through bubble31..bubble35 or bubble01..bubble05 and then repeat; every other category
	/// uses "bubble1".
	/// </summary>
	private string ChooseBubbleAnim()
	{
		string clipNumber = "1";
		if (Manage.currentCategory == 3)
		{
			clipNumber = "3" + variation;
			variation++;
			if (variation > 5)
			{
				variation = 1;
			}
		}
		if (Manage.currentCategory == 0)
		{
			clipNumber = "0" + variation;
			variation++;
			if (variation > 5)
			{
				variation = 1;
			}
		}
		return "bubble" + clipNumber;
	}

	private void Update()
	{
		// Spins one degree around y each frame.
		transform.Rotate(0f, 1f, 0f);
	}
}
