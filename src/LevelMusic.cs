using UnityEngine;

//helper class, can be added to levels to give the level a distinctive music
//uses the default game music
public class LevelMusic : MonoBehaviour {
	//music the level is using
	public AudioClip clip;
	//id of the level - if set to -1 the music will just start playing when the level is loaded
	//if set to another value it will only start after the player finished the level with the given level id (default: 0)
	//if another levelMusic is active with the previous level id it will be overwritten
	public int levelId;
}
