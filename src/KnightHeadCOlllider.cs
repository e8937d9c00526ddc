/*
 * Kills the knight when a block's rigidbody enters this head trigger faster than 1 unit per
 * second. It sends OnDeath three parents up and calls onPlayerDied on the camera's GameEngine,
 * unless a restart is already under way.
 */
using UnityEngine;

public class KnightHeadCOlllider : MonoBehaviour {

	float minimalDieSpeed = 1;

	void OnTriggerEnter( Collider coll ) {
		
		GameObject model = null;
		
		if(coll.attachedRigidbody != null) {
			model = coll.attachedRigidbody.gameObject;
		}
		
		if(model != null) {
			BlockScript block = model.GetComponent<BlockScript>();
			Rigidbody body = model.GetComponent<Rigidbody>();
			if(block != null) {
				if(body != null){
					if(coll.attachedRigidbody.velocity.magnitude > minimalDieSpeed) {
						GameEngine engine = GameObject.Find("Main Camera").GetComponent<GameEngine>();
						if(!engine.isRestarting()) {
							transform.parent.parent.parent.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
							engine.onPlayerDied();
						}
					}
				}
			}
		}
	}
}
