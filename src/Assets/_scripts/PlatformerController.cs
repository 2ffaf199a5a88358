/*
 * Moves the player's body by hand each frame, with no physics engine: the Horizontal axis gives a
 * walk at the shared walk speed, and a jump starts only when other code sets jump.bounceIt. A jump
 * leaves at the speed that just reaches the jump height under gravity, then falls back and lands
 * exactly at the height it started from. Between jumps the body rides a LiftPlatform it has
 * entered, copying each vertical move the platform makes.
 */
using UnityEngine;

[System.Serializable]
public class PlatformerControllerMovement {
	/// <summary>
	/// Static, so every controller shares it; Globe.RestartTheGame puts it back to 7.
	/// </summary>
	public static float walkSpeed = 7.0f;
	public float gravity = 60.0f;
	public Vector3 direction = Vector3.zero;
	public Vector3 velocity = Vector3.zero;
	public bool isMoving = false;
}

[System.Serializable]
public class PlatformerControllerJumping {
	//the jump strength grows with each collected card; the first chapter starts underpowered
	public static float height = 7.0f;
	public static float heightBoost = 0.5f;
	public static float heightBoostMax = 0.25f;
	public static int heightBoostCount = 0;
	public bool jumping = false;
	public bool bounceIt = false;
	public float lastButtonTime = -10.0f;
	public float lastStartHeight;
	public Transform watchPlatform;
}

//the player's body: walks with the Horizontal axis; there are no jump buttons, a bouncer launches the jump
public class PlatformerController : MonoBehaviour {

	public bool canControl = true;
	public PlatformerControllerMovement movement = new PlatformerControllerMovement();
	public PlatformerControllerJumping jump = new PlatformerControllerJumping();
	private float verticalSpeed;
	private float platformY;

	void Update () {
		float h = 0f;
		if (canControl) {
			h = Input.GetAxisRaw("Horizontal");
		}
		// direction is left alone when there is no input, so it keeps the last way walked.
		movement.isMoving = (h != 0f);
		if (movement.isMoving) {
			movement.direction = new Vector3(h, 0f, 0f);
		}
		Vector3 velocity = new Vector3(h * PlatformerControllerMovement.walkSpeed, 0f, 0f);

		if (jump.bounceIt && !jump.jumping) {
			jump.bounceIt = false;
			jump.jumping = true;
			jump.watchPlatform = null;
			jump.lastStartHeight = transform.position.y;
			// From v² = 2gh: with gravity 60 and height 7, sqrt(840) ≈ 29 units per second,
			// peaking 7 units above the start.
			verticalSpeed = Mathf.Sqrt(2f * movement.gravity * PlatformerControllerJumping.height);
		}

		if (jump.jumping) {
			verticalSpeed -= movement.gravity * Time.deltaTime;
			velocity.y = verticalSpeed;
			// Looks one step ahead while falling: if the next move would reach the start height or
			// go below it, the body is snapped to that height and the jump ends, so it never sinks
			// past it.
			if (verticalSpeed < 0f && transform.position.y + verticalSpeed * Time.deltaTime <= jump.lastStartHeight) {
				velocity.y = 0f;
				jump.jumping = false;
				transform.position = new Vector3(transform.position.x, jump.lastStartHeight, transform.position.z);
			}
		}
		else if (jump.watchPlatform != null) {
			//ride the lift it stands on
			transform.Translate(0f, jump.watchPlatform.position.y - platformY, 0f);
		}
		// Stored after the ride, so next frame the body moves only by how far the lift has gone
		// since.
		if (jump.watchPlatform != null) {
			platformY = jump.watchPlatform.position.y;
		}

		movement.velocity = velocity;
		transform.Translate(velocity * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other) {
		// Ignored during a jump; a jump clears watchPlatform when it starts, so the body rides
		// nothing until it enters a lift again on foot.
		if (!jump.jumping && other.GetComponents<LiftPlatform>().Length > 0) {
			jump.watchPlatform = other.transform;
			platformY = other.transform.position.y;
		}
	}
}
