/*
 * Makes a dropped crane block spawn sparks on impact, play one landing sound and hand the camera
 * back once it stops falling. CraneSpawnBlocker adds the Rigidbody and then calls
 * scheduleLandingCheck, which caches that body and, after a delay, arms the checks that Update
 * runs. Update works in two stages: first it waits for the block to stop falling, then it waits
 * for the block to come to rest.
 */
using UnityEngine;
using System.Collections;

public class BlockScript : MonoBehaviour {
	
	private Rigidbody rg;
	private bool checkSound;
	private GameEngine engine;
	private GameManagerScript gs;
	
	public GameObject sparkPrefab;
	private bool rigidbodyActive = true;
	private float epsilonVelocity = 0.0001f;
	private bool needSound = true;
	private bool needSparks = true;
	
	void OnCollisionEnter(Collision collision) {
		// Precedence groups this as (needSparks && Block) || Ground. Only the first block-on-block
		// hit makes sparks, while every ground hit makes them, because the ground case ignores
		// needSparks.
		if ((needSparks && collision.gameObject.tag == "Block") || collision.gameObject.tag == "Ground") {
			Vector3 pos = getFrontPoint(collision.contacts);
			// The spark is turned 180 degrees about Y and is removed half a second later.
			GameObject sp = (GameObject)Instantiate(sparkPrefab, pos, Quaternion.Euler(0, 180, 0));
			Destroy(sp, 0.5f);
			needSparks = false;
		}
  }
	
	
	/// <summary>
	/// Returns the contact with the smallest z. It needs at least one contact, because it reads
	/// pps[0] first.
	/// </summary>
	Vector3 getFrontPoint(ContactPoint[] pps) {
		ContactPoint best = pps[0];
		for (int i = 0; i < pps.Length; i++) {
		    if (pps[i].point.z < best.point.z) {
				best = pps[i];
			}
		}
		return best.point;
	}

	// Use this for initialization
	void Start () {
		// This is cleared here and set again only by the delayed coroutine, so the rest-detection
		// stage cannot start before a landing check has been scheduled.
		rigidbodyActive = false;
		needSound = true;
		engine = GameObject.Find("Main Camera").GetComponent<GameEngine>();
		gs = GameManagerScript.getGameManager();
	}
	
	void removeRigidbody() {
		Rigidbody rg = gameObject.GetComponent<Rigidbody>();
		if (rg != null) {
			Destroy(rg, 3);
		}
	}
	
	/// <summary>
	/// Call this after the Rigidbody has been added, because rg is cached here and Update does
	/// nothing while rg is null.
	/// </summary>
	public void scheduleLandingCheck(float time) {
		rg = gameObject.GetComponent<Rigidbody>();
		StartCoroutine(startLandingCheck(time));
	}
	
	/// <summary>
	/// Arms the landing check after the delay; it removes nothing.
	/// </summary>
	IEnumerator startLandingCheck(float time) {
		yield return new WaitForSeconds(time);
		rigidbodyActive = true;
		checkSound = true;
	}
	
	void playHitSound() {
		if (gs.shouldPlaySound() && audio != null) {
			audio.clip = gs.hitGroundClip;
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The armed delay matters here: at the moment of the drop, velocity.y is 0, which already
		// passes the > -0.0001 test, so without the wait the block would count as landed
		// instantly. Each flag is cleared, so the sound, the end of camera follow and the shake
		// happen once per block.
		if (needSound && checkSound && rg != null) {
			if (!rg.isKinematic) {
				if (rg.velocity.y > -epsilonVelocity) {
					checkSound = false;
					needSound = false;
					playHitSound();
					engine.finishFollowBlock(transform);
					engine.shake();
				}
			}
		}
		else if (!needSound && rigidbodyActive && rg != null && !rg.isKinematic) {
			// The second stage runs only after the landing sound. It turns rigidbodyActive off
			// once the speed falls below epsilonVelocity.
			if (rg.velocity.magnitude < epsilonVelocity) {
				rigidbodyActive = false;
			}
		}
	}
}
