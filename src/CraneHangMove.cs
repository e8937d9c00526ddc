/*
 * Moves the crane hook left and right along X while a key is held, inside plus or minus
 * maxMoveDistance, and plays a looping movement sound. Update reads input and then steps the
 * movement. A held key keeps retargeting the far limit. When the key is released, the target is
 * either cut to the nearest whole unit in the direction of travel or the movement stops at once.
 */
using UnityEngine;

public class CraneHangMove : MonoBehaviour {

	private enum MovingState {
		MOVING_LEFT, MOVING_RIGHT, STAY
	};

	protected float minX;
	protected float maxX;
	protected float moveSpeed = 4f;
	public float maxMoveDistance = 9f;
	protected float timeMove;
	protected Vector3 startPosition;
	protected Vector3 destPosition;
	protected float moveDelta;
	
	private MovingState currentState = MovingState.STAY;
	private GameEngine engine;
	private GameManagerScript gameManager;
	KeyCode leftKeyCode = KeyCode.A;
	KeyCode rightKeyCode = KeyCode.D;
	public bool snapping = true;
	
	// Use this for initialization
	void Start () {
		// The limits are symmetric around world x = 0 and are read only once, so later changes to
		// maxMoveDistance are ignored.
		minX = -this.maxMoveDistance;
		maxX = this.maxMoveDistance;
		this.engine = GameObject.Find("Main Camera").GetComponent<GameEngine>();
		this.gameManager = GameManagerScript.getGameManager();
	}
	
	public void resetState() {
		currentState = MovingState.STAY;
	}
	
	/// <summary>
	/// CraneSpawnBlocker refuses to drop a block while this returns true.
	/// </summary>
	public bool isMoving() {
		return currentState != MovingState.STAY;
	}
	
	// Update is called once per frame
	void Update () {
		handleInput();
		handleMoving();
	}
	
	void playSound() {
		if (!audio.isPlaying && this.gameManager.shouldPlaySound()) {
			audio.Play();
		}
	}
	
	void stopPlaying() {
		if (audio.isPlaying)
			audio.Pause();
	}
	
	void handleInput() {
		if (engine.isShouldSkipDescription())
			return;
		
		// The key-up branches are reached only when neither key is held down during that frame.
		if (Input.GetKey(leftKeyCode)) {
			moveLeft();
			this.engine.showCrane();
			playSound();
		} else if (Input.GetKey(rightKeyCode)) {
			moveRight();
			this.engine.showCrane();
			playSound();
		} else if (Input.GetKeyUp(leftKeyCode)) {
			if (this.snapping) {
				// The state stays MOVING_LEFT, so the hook keeps sliding until it reaches the
				// whole unit at or below it. For example, releasing at x = 2.3 sends it to 2. If x
				// is already whole, the next step passes the target and stops.
				float leftPos = Mathf.Floor(this.transform.position.x);
				destPosition = new Vector3(leftPos, this.transform.position.y, this.transform.position.z);
			} else {
				currentState = MovingState.STAY;
			}
		} else if (Input.GetKeyUp(rightKeyCode)) {
			if (this.snapping) {
				// Ceil is the mirror case: releasing at 2.3 while moving right continues to 3.
				float rightPos = Mathf.Ceil(this.transform.position.x);
				destPosition = new Vector3(rightPos, this.transform.position.y, this.transform.position.z);
			} else {
				currentState = MovingState.STAY;
			}
		}
	}

	void moveLeft() {
		currentState = MovingState.MOVING_LEFT;
		destPosition = new Vector3(minX, this.transform.position.y, this.transform.position.z);
		startPosition = this.transform.position;
		timeMove = 0;
	}
	
	void moveRight() {
		currentState = MovingState.MOVING_RIGHT;
		destPosition =new Vector3(maxX, this.transform.position.y, this.transform.position.z);
		startPosition = this.transform.position;
		timeMove = 0;
	}
	
	void handleMoving() {
		if (currentState == MovingState.MOVING_LEFT) {
			// Each frame moves moveSpeed * deltaTime, which is 4 units per second. When a step
			// would reach or pass the target, the hook is clamped onto the target, set to STAY,
			// and the sound is paused.
			moveDelta = moveSpeed * Time.deltaTime;;
			moveDelta = this.transform.position.x  - moveDelta;
			if (moveDelta > destPosition.x) {
				this.transform.position = new Vector3(moveDelta, this.transform.position.y, this.transform.position.z);
			} else  {
				this.transform.position = new Vector3(destPosition.x, this.transform.position.y, this.transform.position.z);
				currentState = MovingState.STAY;
				stopPlaying();
			}
		} else if (currentState == MovingState.MOVING_RIGHT) {
			moveDelta = moveSpeed * Time.deltaTime;
			moveDelta = this.transform.position.x  + moveDelta;
			if (moveDelta < destPosition.x) {
				this.transform.position = new Vector3(moveDelta, this.transform.position.y, this.transform.position.z);
			} else {
				this.transform.position = new Vector3(destPosition.x, this.transform.position.y, this.transform.position.z);
				currentState = MovingState.STAY;
				stopPlaying();
			}
		}
	}
}
