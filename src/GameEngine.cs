/*
 * Runs one play screen from the camera object. Each frame it moves the camera to one of several
 * views: the ksiezniczka, the knight, the crane, a followed block, or a short shake. It also eases
 * the tower toward a target height, counts level time and animates sliding GUI messages and an
 * options menu. Level and points are read and stored through GameManagerScript. Collider scripts
 * call onLevelCompleted and onPlayerDied, which clear every tagged block and then call
 * restartLevel. The restarting flag stays set during these transitions, so head hits reported
 * meanwhile are ignored.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameEngine : GUIComplexScreen {

	/// <summary>
	/// Tag used both to find every block to clear and to count blocks when scoring.
	/// </summary>
	private string tagBlock = "Block";

	private GameObject craneObject;
	private float currentHeight;
	private GameObject tower;
	private GameObject ksiezniczka;
	private GameObject player;
	public Transform spawnPoint;
 
	/// <summary>
	/// currentHeight starts here and grows by heightStep per level. The tower's target y is
	/// heightModifier + height, so a height of 10 gives y = -9.
	/// </summary>
	public float initialTowerHeight = 10;
	protected float heightStep = 2;
	private float heightModifier = -19;
	/// <summary>
	/// Update dispatches the camera behaviour on the current value of this enum.
	/// </summary>
	private enum ShowState {SHOW_KSIEZNICKA, SHOW_CRANE, SHOW_KNIGHT, SHOW_BLOCK, SHAKING};
	private float endLevelTimeout = 3;
	private float towerSpeed = 2;
	public float ymin = 6;
	private float cameraSpeed = 1;
	private float cameraFollowSpeed = 3;
	private Vector3 showKsiezniczkaModifier = new Vector3(0,1.2f,-2);
	private Vector3 craneDelta = new Vector3(0,-4, -14);
	private float distanceModifier = -12;
	float messageHeight = 0.3f;
	float messageWidth = 0.7f;
	float diedTimeout = 3;
	
	private Vector3 destPosition;
	/// <summary>
	/// Requests shown after each level; getLevelMessage wraps the level index by modulo, so any
	/// level count works.
	/// </summary>
	private string[] levelsAdditionalItems = new string[]{"Bring me your love, my Prince.", "bring me a hamburger?", "bring me a mobile phone?", "check if there are strawberries downstairs already?", "check for me planes to Chicago?", "bring me a book by Alan Edgar Poe?", "brew some hot chocolate for me?", "pay my bill in the restaurant downstairs?"};
	
	public AudioClip startClip;
	public AudioClip completedClip;
	public AudioClip lostCLip;
	
	float shakingSpeed = 15;
	float shakeDistance = 0.4f;
	float shakingDelta = 0.2f;
	
	private ButtonRenderer optionsButton;
	private ButtonRenderer[] options;
	
	private SlideMessage infoMessage;
	private SlideMessage heightInfo;
	private SlideMessage timeInfo;
	float optionsMargin = 0.01f;
	
	private Vector3 cameraDestPos;
	private ShowState currentShowState;
	private float messageTimeout = 5;
	
	private GameManagerScript gameManager;
	
	public MultiResSkin messageSkin;
	public MultiResSkin smallerMessageSkin;
	public MultiResSkin smallerTimeMessageSkin;
	
	private bool completed;
	private int currentLevel;
	
	float musicTimeout = 12;
	
	/// <summary>
	/// Three shake waypoints, taken relative to where the camera was when shake() ran: up, down,
	/// then back to the start.
	/// </summary>
	private Vector3[] shakingTargets;
	private int shakingIndex;
	/// <summary>
	/// View interrupted by a shake, restored once the last waypoint is reached.
	/// </summary>
	private ShowState prevState;
	
	private Transform followedBlock;
	private float currentTime;
	private float currentPoints;
	
	private float infoWidth = 0.2f;
	private float infoHeight = 0.12f;
	
	
	/// <summary>
	/// Stays false until musicTimeout seconds after Start, so the first 12 seconds are never timed.
	/// </summary>
	private bool timeCalculating;
	private bool restarting;
	
	/// <summary>
	/// True while the intro waits to be dismissed; level time does not run while it is set.
	/// </summary>
	private bool shouldSkipDescription = true;
	
	public Transform spotLight;
	/// <summary>
	/// The shown location is the spotlight's scene position; the hidden one is 30 units to its
	/// left.
	/// </summary>
	private Vector3 hiddenLightLocation, shownLightLocation;
	
	public Texture keyboartTexture;
	private ClickableImage keyboardImage;
	

	/// <summary>
	/// applyHeight must run before initiateWithHeight so the tower target reflects a saved level.
	/// It also runs before the initial message is built, so the text matches the restored level.
	/// </summary>
	void Start () {
		craneObject = GameObject.FindGameObjectWithTag("Crane");
		ksiezniczka = GameObject.FindGameObjectWithTag("Ksieznicka");
		
		tower = GameObject.Find("Tower");
		player = GameObject.FindGameObjectWithTag("Player");
		
		currentHeight = initialTowerHeight;

		setCurrentState(ShowState.SHOW_KSIEZNICKA);
		
		// After 7 seconds on the ksiezniczka, the camera switches to the knight.
		StartCoroutine(scheduleChangeState(7, ShowState.SHOW_KNIGHT));

		gameManager = GameManagerScript.getGameManager();
		
		int lev = gameManager.getFinishedLevel();
		if(lev != 0) {
			applyHeight(lev);
		}
		showInitialMessage();
		
		currentPoints = gameManager.getStoredPoints();
		
		initiateWithHeight(currentHeight);
		completed = false;
		
		heightInfo = new SlideMessage(new Vector2(0.5f, 0.8f), 0.5f, 0.2f, getInfoMessage(), smallerMessageSkin);
		addRendererIfNeeded(heightInfo);
		
		heightInfo.show(ShowDirection.UP, true);
		
		timeInfo = new SlideMessage(new Vector2(0, 0.8f), 0.5f, 0.2f, getTimeMessage(), smallerTimeMessageSkin);
		addRendererIfNeeded(timeInfo);
		
		timeInfo.show(ShowDirection.UP, true);
		
		//hack
		defaultShowingSpeed = 0.1f;
		setAllShowingSpeed(defaultShowingSpeed);
		
		StartCoroutine(calculateTime(musicTimeout));
		
		shownLightLocation = spotLight.position;
		hiddenLightLocation = shownLightLocation + Vector3.left*30;
		// Until the image exists after 9 seconds, clicks and Space in Update do nothing, because
		// keyboardImage is still null.
		StartCoroutine(showKeyboard(9));
	}
	
	IEnumerator showKeyboard(float val) {
		yield return new WaitForSeconds(val);
		initKeyboardImage();
	}
	
	private void initKeyboardImage() {
		// Sizes and places the image against a 480-pixel-high reference; on a 960-pixel-high
		// screen the scale is 2 and y is 72.
		float imageScale = Screen.height/480f;
		
		float xPos = 0.058f*Screen.width;
		float yPos = 36f/480f*Screen.height;
		
		keyboardImage = new ClickableImage(keyboartTexture, imageScale, xPos, yPos, null, true);
		addRendererIfNeeded(keyboardImage);
		
		keyboardImage.show(ShowDirection.STAY);
		
		shouldSkipDescription = true;
	}
	
	public bool isShouldSkipDescription() {
		return shouldSkipDescription;
	}
	
	
	/// <summary>
	/// Recomputes from scratch rather than adding to the current height. A levelIndex of 3 gives 10
	/// + 3*2 = 16 and level 3, and zero or a negative index gives the initial height and level 0.
	/// </summary>
	private void applyHeight(int levelIndex) {
		currentLevel = 0;
		currentHeight = initialTowerHeight;
		for(int i = 0; i < levelIndex; i++) {
			currentHeight += heightStep;
			currentLevel++;
		}
	}
	
	
	
	/// <summary>
	/// Runs once the intro is dismissed, putting the Options button at the origin.
	/// </summary>
	private void initOptions() {
		optionsButton = new ButtonRenderer(new Vector2(0,0), infoWidth, infoHeight, "Options", onOptions, messageSkin);
		addRendererIfNeeded(optionsButton);
		optionsButton.show(ShowDirection.RIGHT);
	}
	
	private void onOptions() {
		
		optionsButton.hide(ShowDirection.LEFT);
		
		// Buttons are built and registered on the first open only; later opens just replay the
		// slide-in.
		if(options == null) {
			options = new ButtonRenderer[5];
			float buttonInit = 0;
			options[0] = new ButtonRenderer(new Vector2(0,buttonInit), infoWidth, infoHeight, "Restart level", buttonRestart, messageSkin);
			// Buttons stack by infoHeight + optionsMargin, giving offsets 0, 0.13, 0.26, 0.39 and
			// 0.52.
			buttonInit += infoHeight + optionsMargin;
			
			
			
			
			// The label names the action a click will take, so it reads "off" while sound is on.
			options[1] = new ButtonRenderer(new Vector2(0,buttonInit), infoWidth, infoHeight, getSoundString(), switchSound, messageSkin); 
			buttonInit += infoHeight + optionsMargin;
			
			options[2] = new ButtonRenderer(new Vector2(0,buttonInit), infoWidth, infoHeight, getMusicString(), switchMusic, messageSkin); 
			buttonInit += infoHeight + optionsMargin;
		
			options[3] = new ButtonRenderer(new Vector2(0,buttonInit), infoWidth, infoHeight, "New game", onNewGame, messageSkin);
			buttonInit += infoHeight + optionsMargin;
			
			options[4] = new ButtonRenderer(new Vector2(0,buttonInit), infoWidth, infoHeight, "Back", onBack, messageSkin);
			
			
		
			for(int i = 0; i < options.Length; i++) {
				addRendererIfNeeded(options[i]);
			}
		}
		float firstOptionDelay = 0;
		
		float delayOffset = 0.05f;
		// Each button starts 0.05 seconds after the previous one, producing a cascading slide.
		for(int i = 0; i < options.Length; i++) {
			options[i].showDelayed(ShowDirection.RIGHT, firstOptionDelay, this);
			firstOptionDelay += delayOffset;
		}
	}
	
	private string getSoundString() {
		return gameManager.shouldPlaySound() ? "Sound off" : "Sound on";
	}
	
	private string getMusicString() {
		return gameManager.shouldPlayMusic() ? "Music off" : "Music on";
	}
	
	private void switchSound() {
		gameManager.switchSound();
		// Index 1 is the sound button and index 2 the music button, as built in onOptions.
		options[1].updateContent(getSoundString());
	}
	
	private void switchMusic() {
		gameManager.switchMusic();
		options[2].updateContent(getMusicString());
	}
	
	/// <summary>
	/// Resets stored level and points to zero, then clears all blocks, which ends in restartLevel.
	/// The tower target is recomputed only when the height actually changed.
	/// </summary>
	private void onNewGame() {
		currentLevel = 0;
		gameManager.storeFinishedLevel(currentLevel);
		
		float oldHeight = currentHeight;
		currentPoints = 0;
		gameManager.storeCurrentPoints((int)currentPoints);
		
		currentTime = 0;
		
		applyHeight(currentLevel);
		
		removeAllBlocks();
		if(currentHeight != oldHeight) {
			initiateWithHeight(currentHeight);
		}
		hideOptions();
	}
	
	private void hideOptions() {
		// Delays count down, so button 0 leaves at 0.25 seconds and button 4 at 0.05, the reverse
		// of the show order.
		float firstOptionDelay = 0.25f;
		float delayOffset = 0.05f;
		if(options != null) {
			for(int i = 0; i < options.Length; i++) {
				options[i].hideDelayed(ShowDirection.LEFT, firstOptionDelay, this);
				firstOptionDelay -= delayOffset;
			}
		}
		
		optionsButton.show(ShowDirection.RIGHT);
	}
	
	private void onBack() {
		hideOptions();
	}
	
	public bool isRestarting() {
		return restarting;
	}
	
	IEnumerator calculateTime(float musicTimeout) {
		yield return new WaitForSeconds(musicTimeout);
		timeCalculating = true;
	}
	
	private string getInfoMessage() {
		return "Tower height: " + currentHeight + " Kisses: " + currentPoints;
	}
	
	private string getTimeMessage() {
		return gameManager.formatTimeString(currentTime);
	}
	
	public void followBlock(Transform block) {
		followedBlock = block;
		setCurrentState(ShowState.SHOW_BLOCK);
	}
	
	/// <summary>
	/// Only the block being followed can end the follow, so a late call from an earlier block does
	/// not pull the camera away.
	/// </summary>
	public void finishFollowBlock(Transform block) {
		if(followedBlock != null && followedBlock == block) {
			setCurrentState(ShowState.SHOW_CRANE);
		}
	}
	
	public void handleLight() {
		// Vector3.Lerp clamps t to 0..1; with cameraSpeed at 1 and no frame-time factor, the light
		// reaches its target in a single call.
		if(completed) {
			spotLight.position = Vector3.Lerp(spotLight.position, shownLightLocation, cameraSpeed);
		} else {
			spotLight.position = Vector3.Lerp(spotLight.position, hiddenLightLocation, cameraSpeed);
		}
	}
	
	
	
	/// <summary>
	/// Waypoints are fixed at call time, so the camera returns to the spot where the shake began.
	/// </summary>
	public void shake() {
		shakingIndex = 0;
		shakingTargets = new Vector3[3];
		
		shakingTargets[0] = transform.position + Vector3.up*shakeDistance;
		shakingTargets[1] = transform.position - Vector3.up*shakeDistance;
		shakingTargets[2] = transform.position;
		
		prevState = currentShowState;
		setCurrentState(ShowState.SHAKING);
	}
	
	
	public void handleShaking() {
		// A waypoint counts as reached within shakingDelta (0.2 units). Until then the camera
		// eases toward it by shakingSpeed * deltaTime each frame.
		if(Vector3.Distance(transform.position, shakingTargets[shakingIndex]) < shakingDelta) {
			shakingIndex ++;
			
			if(shakingIndex >= shakingTargets.Length) {
				// Shaking ends on the view it interrupted, saved in prevState.
				setCurrentState(prevState);
			}
		} else {
			transform.position = Vector3.Lerp(transform.position, shakingTargets[shakingIndex], shakingSpeed * Time.deltaTime);
		}
	}
	
	public void showCrane() {
		setCurrentState(ShowState.SHOW_CRANE);
	}
	
	private void checkShowPlayer() {
		// Any movement of the player pulls the camera to the knight, overriding the crane or block
		// view.
		if(currentShowState != ShowState.SHOW_KNIGHT && player.GetComponent<PlatformerControllerCs>().IsMoving()) {
			showPlayer();
		}
	}
	
	private void playClip(AudioClip clip) {
		// Plays only while the sound preference is on.
		if(gameManager.shouldPlaySound()) {
			audio.clip = clip;
			audio.Play();
		}
	}
	
	public void showPlayer() {
		setCurrentState(ShowState.SHOW_KNIGHT);
	}
	
	IEnumerator scheduleMessage (float time, string mess, float showTime) {
		yield return new WaitForSeconds(time);
		showMessage(mess, showTime);
	}
	
	IEnumerator scheduleChangeState (float time, ShowState state) {
		yield return new WaitForSeconds(time);
		setCurrentState(state);
	}

	private void setCurrentState(ShowState state) {
		currentShowState = state;
	}
	
	
	/// <summary>
	/// Keeps the tower's x and z and sets only the target y, so a height of 12 gives y = -19 + 12 =
	/// -7. animateTower then eases the tower there each frame.
	/// </summary>
	private void initiateWithHeight(float height) {
		GameObject towerObject = GameObject.Find("Tower");
		
		destPosition = new Vector3(towerObject.transform.position.x, heightModifier + height, towerObject.transform.position.z);
	}
	
	public override void show () {
	}
	
	public override void hide () {
	}
	
	/// <summary>
	/// Intro input is checked first, then GUI animation, tower, camera, time, light, and finally
	/// the knight-view check, which can override the view chosen for the next frame.
	/// </summary>
	void Update () {
		
		if(shouldSkipDescription) {
			if(Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Space)) {
				
				if(keyboardImage != null) {
					
					// Dismissing the intro starts level music and shows Options, and it lets
					// handleTime start counting.
					shouldSkipDescription = false;
					keyboardImage.hide(ShowDirection.STAY);
					gameManager.playLevelMusic(0);
					initOptions();
				}
			}
		}
		
		
		
		
		animateGUIObjects();
		
		
		animateTower();
		handleCamera();
		
		handleTime();
		handleLight();
		
		checkShowPlayer();
	}
	
	private void handleCamera() {
		if(currentShowState == ShowState.SHOW_KSIEZNICKA) {
			transform.position = Vector3.Lerp(transform.position, ksiezniczka.transform.position + showKsiezniczkaModifier , cameraSpeed * Time.deltaTime);
		} else if(currentShowState == ShowState.SHOW_KNIGHT) {
			// With distanceModifier at -12, the target is 4 units above the player at x 0, z -12.
			// The clamp's upper bound equals that value, so only ymin 6 applies: a player at y 5
			// gives 9, and one at y 0 gives 6.
			Vector3 newPos = new Vector3(0, Mathf.Clamp(player.transform.position.y - distanceModifier/3, ymin, player.transform.position.y - distanceModifier/3), distanceModifier);
			
			transform.position = Vector3.Lerp(transform.position, newPos , cameraSpeed * Time.deltaTime);
			
			
		} else if(currentShowState == ShowState.SHOW_CRANE) {
			transform.position = Vector3.Lerp(transform.position, craneObject.transform.position + craneDelta , cameraSpeed * Time.deltaTime);
		} else if(currentShowState == ShowState.SHOW_BLOCK) {
			// A destroyed block compares equal to null in Unity, so the camera falls back to the
			// crane.
			if(followedBlock == null) {
				setCurrentState(ShowState.SHOW_CRANE);
				return;
			}
			// Targets 4 units below the block, held between ymin and the crane's height. For
			// example, a block at y 20 under a crane at 15 gives 15. It eases faster than the
			// other views, using cameraFollowSpeed.
			Vector3 newPosn = new Vector3(0, Mathf.Clamp(followedBlock.transform.position.y  + distanceModifier/3, ymin, craneObject.transform.position.y), distanceModifier);
			
			transform.position = Vector3.Lerp(transform.position, newPosn , cameraFollowSpeed * Time.deltaTime);
		} else if(currentShowState == ShowState.SHAKING) {
			handleShaking();
		}
	}
	
	private void  animateTower() {
		tower.transform.position = Vector3.Lerp(tower.transform.position, destPosition , towerSpeed * Time.deltaTime);
	}
	
	void OnGUI () {
		renderGUIObjects();		
	}
	
	void handleTime() {
		// Time runs only while the level is not completed, the start delay has passed and the
		// intro is dismissed. The labels still refresh every frame.
		if(!isLevelCompleted() && timeCalculating && !isShouldSkipDescription()) {
			currentTime += Time.deltaTime;
		}
		heightInfo.updateContent(getInfoMessage());
		timeInfo.updateContent(getTimeMessage());
	}
	
	
	IEnumerator scheduledRemovingBlocks(float timeout) {
		yield return new WaitForSeconds(timeout);
		removeAllBlocks();
	}
	
	
	void removeAllBlocks() {
		// The crane's current block is destroyed at once. Every other block is destroyed after its
		// y/5 plus up to 0.1 seconds, so higher blocks vanish later: a block at y 10 goes after
		// 2.0 to 2.1 seconds.
		GameObject[] allBlocks = GameObject.FindGameObjectsWithTag(tagBlock);
		
		float maxTime = 0;
		
		CraneSpawnBlocker craneSpawnBlocker = craneObject.GetComponent<CraneSpawnBlocker>();
		GameObject block = craneSpawnBlocker.getCurrentBlock();
		if(block != null) {
			Destroy(block);
		}
		
		if(allBlocks != null) {
			for(int i=0;i<allBlocks.Length;i++){
				if(allBlocks[i] != null && allBlocks[i] != block) {
					
					float yPos = allBlocks[i].transform.position.y/5 + UnityEngine.Random.value/10;
					
					if(yPos > maxTime) {
						maxTime = yPos;
					}
					
					Destroy(allBlocks[i], yPos);
				}
			}
		}
		
		// restartLevel runs once the longest delay has passed. With no blocks, or only low ones,
		// maxTime stays 0.
		StartCoroutine(endRemovingBlocks(maxTime));
	}
	
	IEnumerator endRemovingBlocks(float time) {
		yield return new WaitForSeconds(time);
		
		restartLevel();
	}
	
	/// <summary>
	/// Setting restarting first makes head hits ignored while the blocks fall.
	/// </summary>
	private void buttonRestart() {
		restarting = true;
		hideOptions();
		removeAllBlocks();
	}
	
	/// <summary>
	/// Clears restarting and completed, which re-enables deaths, level completion and the timer.
	/// </summary>
	protected void restartLevel() {
		CraneSpawnBlocker craneSpawnBlocker = craneObject.GetComponent<CraneSpawnBlocker>();
		craneSpawnBlocker.createRandomBlock();
		respawnPlayer();
		completed = false;
		restarting = false;
		
		currentTime = 0;
	}
	
	public bool isLevelCompleted() {
		return completed;
	}

	/// <summary>
	/// The level is incremented and stored before scoring, so the message names the next request.
	/// Setting completed stops the timer and keeps the ksiezniczka trigger from firing again. After
	/// endLevelTimeout seconds the next level begins.
	/// </summary>
	public void onLevelCompleted() {
		playClip(completedClip);
		currentLevel ++;
		gameManager.storeFinishedLevel(currentLevel);
		int points = getPointsForLevel();
		string message = getLevelMessage(points);
		
		currentPoints += points;
		gameManager.storeCurrentPoints((int)currentPoints);
		
		showMessage(message, messageTimeout, true);
		
		StartCoroutine(scheduledNextLevel());
		completed = true;
		restarting = true;
	}
	
	/// <summary>
	/// Points are (height² / blocks + 180 / seconds) * 100. Height 10 with 5 blocks in 30 seconds
	/// gives (20 + 6) * 100 = 2600. No blocks or zero time use a divisor of 1000 instead.
	/// </summary>
	public int getPointsForLevel() {
		GameObject[] allBlocks = GameObject.FindGameObjectsWithTag(tagBlock);
		float blocksDivisor = allBlocks.Length > 0 ? allBlocks.Length : 1000;
		float timeDivisor = currentTime > 0 ? currentTime : 1000;
		return (int)( (currentHeight*currentHeight/blocksDivisor + 180/timeDivisor)*100);
	}
	
	IEnumerator scheduledNextLevel() {
		yield return new WaitForSeconds(endLevelTimeout);
		handleLevelCompleted();
	}
	
	/// <summary>
	/// Raises the tower target one step, then clears blocks, which leads to restartLevel for the
	/// new level.
	/// </summary>
	void handleLevelCompleted() {
		currentHeight += heightStep;
		initiateWithHeight(currentHeight);
		
		removeAllBlocks();
		 
		player.GetComponent<PlatformerControllerCs>().playSinging();
	}
	
	/// <summary>
	/// Level 0 uses the opening line. Higher levels wrap over the request list, so level 9 with 8
	/// entries uses entry 1. The default of -1 points leaves out the reward line.
	/// </summary>
	string getLevelMessage(int points = -1) {
		int tmpLevel = currentLevel;
		string result = currentLevel == 0 ? "I'm alone in this crane.\n": "I feel better but could you\n";
		if(tmpLevel >= levelsAdditionalItems.Length) {
			tmpLevel = tmpLevel%levelsAdditionalItems.Length;
		}
		result += levelsAdditionalItems[tmpLevel];
		
		if(points > -1) {
			result += "\nI will reward you with " + points + " kisses";
		}
		
		return result;
	}
	
	void showInitialMessage() {
		// Appears after 1 second and stays for 8.
		StartCoroutine(scheduleMessage(1, getLevelMessage(), 8));
	}
	
	/// <summary>
	/// restarting is set at once, so a second hit during the 3-second wait does not report another
	/// death.
	/// </summary>
	public void onPlayerDied() {
		StartCoroutine(scheduleMessage(1, "Prince has died!\nTry once more", diedTimeout));
		restarting = true;
		StartCoroutine(scheduledRestartLevel(diedTimeout));
	}
	
	/// <summary>
	/// Respawns, then clears blocks; once they are gone, restartLevel calls respawnPlayer again and
	/// resets the timer.
	/// </summary>
	IEnumerator scheduledRestartLevel(float diedTimeout) {
		yield return new WaitForSeconds(diedTimeout);
		respawnPlayer();
		removeAllBlocks();
	}
	
	
	void respawnPlayer() {
		player.GetComponent<PlatformerControllerCs>().Spawn();
	}
	
	/// <summary>
	/// Any previous message slides away before the new one appears. down picks a y offset of 0.65
	/// instead of 0.35.
	/// </summary>
	void showMessage(string mess, float timeout, bool down = true) {
		if(infoMessage != null) {
			infoMessage.hide(ShowDirection.DOWN, true);
		}
		
		float offset = down ? 0.65f : 0.35f;
		
		infoMessage = new SlideMessage(new Vector2(0, offset), 1, messageHeight, mess, messageSkin);
		infoMessage.showTimeouted(timeout, ShowDirection.LEFT, ShowDirection.LEFT, this);
		infoMessage.setShowingSpeedFactor(2);
		addRendererIfNeeded(infoMessage);
	}
}
