using UnityEngine;

/// <summary>
/// The knight's controller: the Horizontal axis walks him (faster while Fire2 is held), the Jump
/// button jumps, and gravity keeps him on the ground. It sends DidJump and DidLand to the scripts
/// on the knight.
/// </summary>
public class PlatformerControllerCs : MonoBehaviour {
	
	private float walkSpeed = 3.0f;
	private float runSpeed = 6.0f;
	private float gravity = 20.0f;
	public AudioClip singingClip;
	private PlatformerControllerJumping jump = new PlatformerControllerJumping();
	
	private CharacterController controller;
	private Vector3 spawnPosition;
	private float verticalSpeed;
	private bool grounded = true;
	private float lastGroundedTime;
	private bool moving;
	private bool dead;
	
	void Start () {
		controller = GetComponent<CharacterController>();
		spawnPosition = transform.position;
	}
	
	void Update () {
		// A dead knight takes no input.
		float horizontal = dead ? 0 : Input.GetAxis("Horizontal");
		moving = horizontal != 0;
		if (!dead && Input.GetButtonDown("Jump")) {
			jump.lastButtonTime = Time.time;
		}
		
		if (grounded) {
			verticalSpeed = 0;
			// A press within timeout before touching the ground still jumps, but not sooner than
			// repeatTime after the last jump.
			if (jump.enabled && Time.time < jump.lastButtonTime + jump.timeout && Time.time > jump.lastTime + jump.repeatTime) {
				verticalSpeed = Mathf.Sqrt(2 * jump.height * gravity);
				jump.jumping = true;
				jump.reachedApex = false;
				jump.lastStartHeight = transform.position.y;
				jump.lastTime = Time.time;
				jump.lastButtonTime = -10;
				gameObject.SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		} else if (jump.jumping && verticalSpeed <= 0) {
			jump.reachedApex = true;
		}
		
		// While the button is held he keeps rising, up to extraHeight above where he jumped.
		bool extraPower = jump.jumping && !jump.reachedApex && Input.GetButton("Jump") && transform.position.y < jump.lastStartHeight + jump.extraHeight;
		if (!extraPower) {
			verticalSpeed -= gravity * Time.deltaTime;
		}
		
		float speed = Input.GetButton("Fire2") ? runSpeed : walkSpeed;
		Vector3 motion = new Vector3(horizontal * speed, verticalSpeed, 0) * Time.deltaTime;
		grounded = (controller.Move(motion) & CollisionFlags.Below) != 0;
		if (grounded) {
			lastGroundedTime = Time.time;
			if (jump.jumping) {
				jump.jumping = false;
				gameObject.SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public bool IsMoving() {
		return moving && !dead;
	}
	
	public bool isDead() {
		return dead;
	}
	
	/// <summary>
	/// Seconds since he last stood on the ground; 0 while he stands.
	/// </summary>
	public float GetHangTime() {
		return grounded ? 0 : Time.time - lastGroundedTime;
	}
	
	void OnDeath() {
		dead = true;
	}
	
	public void Spawn() {
		transform.position = spawnPosition;
		verticalSpeed = 0;
		grounded = true;
		moving = false;
		dead = false;
		jump.jumping = false;
	}
	
	public void playSinging() {
		GameManagerScript.getGameManager().playAudio(audio, singingClip);
	}
}
