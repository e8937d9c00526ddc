/*
 * Completes the level when an object tagged "Player" enters this trigger. The completed check
 * prevents repeat entries from scoring twice. It plays princessClip at start and yeah on
 * completion.
 */
using UnityEngine;

public class KsiezniczkaCollider : MonoBehaviour {
	
	private GameEngine engine;
	public AudioClip princessClip;
	public AudioClip yeah;
	
	// Use this for initialization
	void Start () {
		GameObject mainCamera = GameObject.Find("Main Camera");
		engine = mainCamera.GetComponent<GameEngine>();
		GameManagerScript.getGameManager().playAudio(audio, princessClip);
	}
	
	void OnTriggerEnter( Collider other ) {
		Debug.Log("something entered!!!");
		if( other.gameObject.tag == "Player" && !engine.isLevelCompleted() )
		{
			Debug.Log("Player entered!!!");
			engine.onLevelCompleted();
			GameManagerScript.getGameManager().playAudio(audio, yeah);
		}
	}
}
