/*
 * Shared service that other scripts reach by the object name "GameManager". It plays sound effects
 * and per-level music and keeps the sound and music switches in PlayerPrefs as 2 for on and 1 for
 * off. Because an unset key reads 0, both switches count as on until first toggled. It formats
 * times and passes level and points to PersistentDataLoader.
 */
using UnityEngine;
using System.Collections;

public class GameManagerScript : MonoBehaviour {
	
	protected int totalPoints;
	protected AudioClip currentlyPlayedClip;
	public LevelMusic[] levelMusics;
	protected PersistentDataLoader dataLoader;

	
	private GUISkin currentSkin;
	public MultiResSkin loadingSkin;
	
	public AudioClip hitGroundClip;
	
	
	private string SOUND_KEY = "AIC_SOUNDKEY";
	private string MUSIC_KEY = "AIC_MUSICKEY";
	
	
	
	
	// Use this for initialization
	void Awake () {
		loadData();
	}
	
	/// <summary>
	/// Searches by name on every call, so it fails if the GameManager object is missing.
	/// </summary>
	public static GameManagerScript getGameManager() {
		return GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}
	
	public IEnumerator scheduledAudioPlay(AudioSource audio, AudioClip clip, float timeout) {
		yield return new WaitForSeconds(timeout);
		playAudio(audio, clip);
	}
	
	public void playAudio(AudioSource audio, AudioClip clip) {
		if(audio != null && shouldPlaySound()) {
			audio.clip = clip;
			audio.Play();
		}
	}
	
	public IEnumerator scheduleMusicPlay(float time, int levelId) {
		yield return new WaitForSeconds(time);
		playLevelMusic(levelId);
	}
	
	void Start() {
		currentSkin = loadingSkin.getGUISkinForScreenWidth(Screen.width);
	}
	
	/// <summary>
	/// A missing clip stops the music. When the clip is already playing, it is left running rather
	/// than restarted.
	/// </summary>
	public void playLevelMusic(int levelId) {
		if(!shouldPlayMusic()) {
			return;
		}
		
		Debug.Log("Getting music for: " + levelId);
		
		AudioClip musicClip = getProperClipForLevel(levelId);
		
		if(musicClip == null) {
			audio.Stop();
			currentlyPlayedClip = null;
		}
		
		if(musicClip != currentlyPlayedClip) {
			Debug.Log("Playing music!");
			audio.Stop();
			audio.clip = musicClip;
			audio.Play();
			
			currentlyPlayedClip = musicClip;
		}
	}
	
	/// <summary>
	/// Returns the clip of the first entry matching the level, or null.
	/// </summary>
	private AudioClip getProperClipForLevel(int levelId) {
		for(int i = 0; i < levelMusics.Length; i++) {
			if(levelMusics[i].levelId == levelId) {
				return levelMusics[i].clip;
			}
		}
		
		return null;
	}
	
	public void switchSound(bool flag, AudioSource aud) {
		if(!flag) {
			if(aud != null && aud.isPlaying) {
				aud.Stop();
			}
		} else {
			if(aud != null && !aud.isPlaying) {
				aud.Play();
			}
		}
	}
	
	/// <summary>
	/// Stores the switch, then mutes or unmutes every playing AudioSource on other objects and
	/// restarts them when turning on. The manager's own music source is skipped.
	/// </summary>
	public void setPlayingSound(bool flag) {
		PlayerPrefs.SetInt(SOUND_KEY, flag ? 2 : 1);
		
		GameObject[] objects = FindSceneObjectsOfType(typeof(GameObject)) as GameObject[];
		
		Debug.Log("found " + objects.Length);
		
		foreach(GameObject go in objects) {
			AudioSource[] auds = go.GetComponents<AudioSource>();
			if(auds != null) {
				for(int i = 0; i < auds.Length; i ++) {
					if(auds[i] != null && auds[i].isPlaying && auds[i].gameObject != gameObject) {
						auds[i].mute = !flag;
						if(flag) {
						 auds[i].Play();
						}
					}
				}
			}
		}
	}
	
	public void switchMusic() {
		if(shouldPlayMusic()) {
			setPlayingMusic(false);
		} else {
			setPlayingMusic(true);
		}
	}
	
	public void switchSound() {
		if(shouldPlaySound()) {
			setPlayingSound(false);
		} else {
			setPlayingSound(true);
		}
	}
	
	/// <summary>
	/// Stops or resumes the manager's own source, then picks the clip for the loaded scene index.
	/// </summary>
	public void setPlayingMusic(bool flag) {
		PlayerPrefs.SetInt(MUSIC_KEY, flag ? 2 : 1);
		switchSound(flag, audio);
		if(flag) {
			playLevelMusic(Application.loadedLevel);
		}
	}
	
	public string formatTimeString(float input) {
		int seconds, minutes;
		
		// 125.7 seconds gives 2 minutes and 5 seconds, shown as "02:05".
		minutes = Mathf.FloorToInt(input/60); 
		seconds = Mathf.FloorToInt(input-minutes*60); 
		       
		string niceTime = ((minutes < 10) ? "0" + minutes.ToString() : minutes.ToString());
		niceTime += ":";
		niceTime += ((seconds < 10) ? "0" + seconds.ToString() : seconds.ToString());
		
		return niceTime;
	}
	
	public int getFinishedLevel() {
		return dataLoader.getFinishedLevel();
	}
	
	public void storeFinishedLevel(int lev) {
		dataLoader.setFinishedLevel(lev);
	}
	
	public void storeCurrentPoints(int points) {
		dataLoader.storePoints(points);
	}
	
	public int getStoredPoints() {
		return dataLoader.getStoredPoints();
	}
	
	private void loadData() {
		dataLoader = new PersistentDataLoader();
		int pt = dataLoader.getStoredPoints();
		// A stored value of -1 leaves totalPoints at its default 0.
		if(pt != -1) {
			totalPoints = pt;
		}
	}
	
	public void renderLoadingLabel() {
		GUI.skin = currentSkin;
		
		renderLabelWithShadow(0, 0, Screen.width, Screen.height, "LOADING...");
	}
	
	public bool shouldPlaySound() {
		int num = PlayerPrefs.GetInt(SOUND_KEY);
		// 0 (unset) and 2 mean on; any other value means off.
		return num == 2 || num == 0 ? true : false;
	}
	
	public bool shouldPlayMusic() {
		int num = PlayerPrefs.GetInt(MUSIC_KEY);
		return num == 2 || num == 0 ? true : false;
	}
	
	protected void renderLabelWithShadow(float x, float y, float width, float height, string textTorender) {
		float xOffset = 3;
		float yOffset = 3;
		
		
		GUI.contentColor=new Color(0,0,0,0.9f);
		GUI.Label(new Rect(x + xOffset, y + yOffset, width, height), textTorender);
		
		GUI.contentColor=new Color(1,1,1f,1);
		GUI.Label(new Rect(x ,y, width, height), textTorender);
	}
	
	
}
