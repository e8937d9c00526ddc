/*
 * Ensures an object named "GameManager" exists during Awake, instantiating the prefab only when
 * none is found, then caches its GameManagerScript.
 */
using UnityEngine;

public class GameManagerInstantiate : MonoBehaviour {
	
	public Transform prefabGameManager;
	
	private GameManagerScript gameManager;
	
	// Use this for initialization
	void Awake () {
		initiateGameManager();
	}
	
	private void initiateGameManager() {
		if (GameObject.Find("GameManager") ==  null) {
			Transform t = (Transform) Instantiate(prefabGameManager);
			t.name = "GameManager";
		}
		
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}
	

}
