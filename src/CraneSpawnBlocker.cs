/*
 * Spawns a random block hanging from the crane, lets the player rotate it in 90-degree steps and
 * drop it, and spawns the next block once the dropped one has fallen clear. A block hangs as a
 * kinematic child of blocksParent, so the crane's movement carries it. Dropping detaches it, gives
 * it a falling Rigidbody, schedules its landing check and has the engine follow it. The
 * checkingDistance flag links the drop to the next spawn and blocks rotation in between.
 */
using UnityEngine;

public class CraneSpawnBlocker : MonoBehaviour {
	
	public GameObject[] blocksPrefabs;
	public GameObject spawnPoint;
	public GameObject blocksParent;
	public AudioClip dropSound;
	public AudioClip rotateSound;
	
	private Quaternion startRotation;
	private Quaternion destRotation;
	private float rotateSpeed = 3f;
	private	Transform currentAttachedBlock;
	private float timeRotate;
	private bool rotating;
	private bool checkingDistance;
	private float minDistance = 3.5f;
	private CraneHangMove moveScr;
	private GameManagerScript gameManager;
	protected KeyCode dropCode = KeyCode.S;
	protected KeyCode rotateCode = KeyCode.W;
	private GameEngine engine;
	/// <summary>
	/// This delay lets the block start falling before BlockScript treats an upward-or-zero vertical
	/// speed as a landing.
	/// </summary>
	private float landingCheckDelay = 0.1f;
	
	// Use this for initialization
	void Start () {
		this.createRandomBlock();
		this.moveScr = blocksParent.GetComponent<CraneHangMove>();
		this.gameManager = GameManagerScript.getGameManager();
		this.engine = GameObject.Find("Main Camera").GetComponent<GameEngine>();	
	}
	
	public void createRandomBlock() {
		// Random.value can return 1.0; the remainder keeps the index below Length.
		int random = (int)(Random.value * blocksPrefabs.Length) % blocksPrefabs.Length;
		// Picks a quarter-turn about Z. For example, 0.6 * 4 = 2.4 gives 2, which is 180 degrees.
		// A value of exactly 1.0 gives 4, which is 360 degrees, the same as 0.
		int r = (int)(Random.value * 4);
		Quaternion rand = Quaternion.Euler(0, 0, r * 90);
		GameObject block = (GameObject)Instantiate(blocksPrefabs[random], this.spawnPoint.transform.position, rand);
		if (block.GetComponent<Rigidbody>() != null) {
			// Kinematic, so the block hangs without gravity until it is dropped.
			block.GetComponent<Rigidbody>().isKinematic = true;
		}
		// As a child of the crane parent, the block follows CraneHangMove. The drop clears this
		// parent.
		block.transform.parent = blocksParent.transform;
		this.currentAttachedBlock = block.transform;
		// Cleared so a fresh block waits for a drop before the distance check runs.
		checkingDistance = false;
	}
	
	public GameObject getCurrentBlock() {
		return currentAttachedBlock != null ? currentAttachedBlock.gameObject : null;
	}
	
	// Update is called once per frame
	void Update () {
		handleInput();
		handleRotation();
		handleCheckingDistance();
	}
	
	void handleCheckingDistance() {
		if (checkingDistance && currentAttachedBlock != null && !this.engine.isRestarting()) {
			// Once the dropped block is more than 3.5 units from the spawn point, it is released
			// from control and a new block is created. No new block is spawned while the engine is
			// restarting.
			if (Vector3.Distance(currentAttachedBlock.transform.position, spawnPoint.transform.position) > this.minDistance) {
				currentAttachedBlock = null;
				checkingDistance = false;
				this.createRandomBlock();
			}
		}
	}
	
	void playRotateSound() {
		if (audio != null && this.gameManager.shouldPlaySound()) {
			audio.clip = this.rotateSound;
			audio.Play();
		}
	}
	
	void playDropSound() {
		if (audio != null && this.gameManager.shouldPlaySound()) {
			audio.clip = this.dropSound;
			audio.Play();
		}
	}
	
	void handleInput() {
		
		if (this.engine.isShouldSkipDescription())
			return;
		
		// Rotation is blocked while a dropped block is still being tracked.
		if (!rotating && !checkingDistance&&  Input.GetKeyDown(rotateCode) && currentAttachedBlock != null) {
			Debug.Log("starting rotaiton");
			rotating = true;
			timeRotate = 0;
			startRotation = currentAttachedBlock.rotation;
			float angle = startRotation.eulerAngles.z + 90f;
			// This keeps the target angle inside 0 to 360. For example, a block at 270 degrees
			// goes to 0 instead of 360.
			if (angle >= 360)
				angle = 0;
			playRotateSound();
			destRotation = Quaternion.Euler(new Vector3(startRotation.x, startRotation.y, angle));
		}
		// A drop needs a block that is still attached, no rotation in progress and a crane that
		// has stopped, so the block always falls from a settled spot.
		if (!rotating && Input.GetKeyDown(dropCode) && currentAttachedBlock != null && currentAttachedBlock.parent != null && !moveScr.isMoving()) {
			currentAttachedBlock.parent = null;
			checkingDistance = true;
			// add rigidbody
			Rigidbody rigid = this.currentAttachedBlock.gameObject.AddComponent<Rigidbody>();
			rigid.isKinematic = false;
			rigid.freezeRotation = true;
			rigid.useGravity = true;
			// X and Z positions are locked and rotation is frozen, so the block can only fall
			// straight down along Y.
			rigid.constraints = this.currentAttachedBlock.GetComponent<Rigidbody>().constraints | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			this.currentAttachedBlock.GetComponent<BlockScript>().scheduleLandingCheck(this.landingCheckDelay);
			this.engine.followBlock(currentAttachedBlock.transform);
			playDropSound();
		}
	}
	
	void handleRotation() {
		// Rotation ends when the z angles match or once timeRotate reaches 1. Slerp clamps at 1, so
		// the final frame lands exactly on destRotation.
		if (rotating && ! checkingDistance && currentAttachedBlock != null && timeRotate < 1 && currentAttachedBlock.rotation.eulerAngles.z != destRotation.eulerAngles.z) {
			// At rotateSpeed 3, timeRotate reaches 1 after about a third of a second.
			timeRotate += Time.deltaTime * rotateSpeed;
			currentAttachedBlock.rotation = Quaternion.Slerp(startRotation, destRotation, timeRotate);
		} else {
		  rotating = false;
		}
	}
}
