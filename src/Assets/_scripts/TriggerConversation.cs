/*
 * When the player's capsule enters the trigger, starts the bubble manager's conversation. In
 * levels whose name contains "A1" it first spawns a gender-specific respawn particle at the
 * respawnParticleRef object and plays the next death sound from Resources.
 */
using UnityEngine;

public class TriggerConversation : MonoBehaviour {

	ConversationManage conversation;
	
	// Use this for initialization
	void Start () {
		// The lookup runs once, so a BubbleManager object must exist when Start runs.
		conversation = GameObject.Find ("BubbleManager").GetComponent<ConversationManage>();
	}
	
	void OnTriggerEnter(Collider other) {

		if (other.name == "capsule_controller") {
			
			if (Application.loadedLevelName.Contains("A1")) {
				
				GameObject particle = (GameObject) Instantiate(Resources.Load ("respawnParticleLittle" + Globe.gender));
				particle.transform.position = GameObject.Find("respawnParticleRef").transform.position;

				GameObject death = (GameObject) Instantiate(Resources.Load ("death/death" + Globe.deathSound + "Object"));
				death.GetComponent<AudioSource>().Play();
				Globe.deathSound++;
				// Cycles through sound numbers 1 to 8: after 8 the increment gives 9, which wraps
				// to 1.
				if (Globe.deathSound > 8) {
					Globe.deathSound = 1;
				}
			}
			
			// The flag is set before SayIt is called.
			conversation.sayIsReady = true;
			conversation.SayIt();
		}	
	}
}
