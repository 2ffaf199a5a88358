/*
 * A pickup that drifts slowly downward and destroys itself once it is more than 15 units above the
 * player object. When the player's controller touches it, it raises the jump boost count, spawns a
 * particle, moves out of reach, plays the shared beep at a random higher pitch, and removes itself
 * after one second.
 */
using System.Collections;
using UnityEngine;

public class CardDummyCollect : MonoBehaviour
{
	private GameObject player;

	private static float collectPitch = 0.9f;

	private static float collectVolume = 1f;

	private void Start()
	{
		player = GameObject.Find("anim");
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name == "capsule_controller")
		{
			PlatformerControllerJumping.heightBoostCount++;
			CardHandle.PublicCreateParticle("new_jumpBoost", 180, other.transform.position);
			// The pickup is moved away rather than destroyed at once, so it cannot be touched
			// again during the one-second wait before DeleteMe runs.
			transform.Translate(-9999f, 9999f, 0f);
			// The beep's source is shared, so each pickup leaves it 0.015 quieter than before.
			Globe.beep1.GetComponent<AudioSource>().volume -= 0.015f;
			Globe.beep1.GetComponent<AudioSource>().pitch = 1f + Random.Range(0, 15) * 0.02f;
			Globe.beep1.GetComponent<AudioSource>().Play();
			StartCoroutine(DeleteMe(1f));
		}
	}

	private void Update()
	{
		if (transform.position.y - 15f > player.transform.position.y)
		{
			Destroy(gameObject);
		}
		// 0.01 units per sixtieth of a second, which is 0.6 units per second downward.
		transform.Translate(0f, -0.01f * Time.deltaTime * 60f, 0f);
	}

	private IEnumerator DeleteMe(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
}
