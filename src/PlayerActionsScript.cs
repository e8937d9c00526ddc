/*
 * Drives the character's legacy Animation clips from the PlatformerControllerCs on the same
 * object. Start fetches the controller and tunes clip speeds, layers and wrap modes. Each frame,
 * Update cross-fades base clips from hang time, death and movement. DidJump, DidLand and OnDeath
 * play one-off clips on top.
 */
using UnityEngine;

public class PlayerActionsScript : MonoBehaviour {
	private PlatformerControllerCs controller;
	private bool jumping;

	//animations and speed modifiers
	public float walkAnimationSpeedModifier = 2.5f;
	public float runAnimationSpeedModifier = 1.5f;
	public float jumpAnimationSpeedModifier = 2.0f;
	public float jumpLandAnimationSpeedModifier = 3.0f;
	public float hangTimeUntilFallingAnimation = 0.05f;
	public float dieSpeedModifier = 1;

	private void OnDeath (){
		Debug.Log("Dying...");
		gameObject.animation.Play("dying");
	}

	private void Start (){
		// Update dereferences controller, so this lookup must succeed first.
		controller = GetComponent<PlatformerControllerCs>();
		initAnimations();
	}

	private void Update (){
		handleAnimations();
	}

	private void initAnimations (){
		animation.Stop();
		animation.wrapMode = WrapMode.Loop;

		// Layer 1 lets jump clips override the base-layer walk, run and idle cross-fades.
		int jumpAnimationLayer = 1;
		AnimationState jump = animation["jump"];
		jump.layer = jumpAnimationLayer;
		// Multiplies the clip's own speed, so running this setup twice would compound it.
		jump.speed *= jumpAnimationSpeedModifier;
		jump.wrapMode = WrapMode.Once;
	    AnimationState jumpFall = animation["jumpFall"];
		jumpFall.layer = jumpAnimationLayer;
		// Holds the last fall frame until DidLand stops it.
		jumpFall.wrapMode = WrapMode.ClampForever;
		AnimationState jumpLand = animation["jumpLand"];
		jumpLand.layer = jumpAnimationLayer;
		jumpLand.speed *= jumpLandAnimationSpeedModifier;
		jumpLand.wrapMode = WrapMode.Once;
		
		AnimationState run = animation["run"];
		run.speed *= runAnimationSpeedModifier;

		AnimationState walk = animation["walk"];
		walk.speed *= walkAnimationSpeedModifier;

		AnimationState dying = animation["dying"];
		dying.speed *= dieSpeedModifier;
		dying.wrapMode = WrapMode.ClampForever;
	}

	private void handleAnimations (){
		if(controller.GetHangTime() < hangTimeUntilFallingAnimation){
			// When dead and grounded, no cross-fade is issued, so dying keeps playing.
			if(!controller.isDead()){
				if (controller.IsMoving()){
					if(Input.GetButton("Fire2")){
						animation.CrossFade("run");
					} else {
						animation.CrossFade("walk");
					}
				} else {
					animation.CrossFade("idle", 0.5f);
				}
			}
		} else{
			animation.CrossFade("ledgeFall");
		}
	}

	private void DidJump (){
		animation.Play("jump");
		// Starts jumpFall once the single jump play ends.
		animation.PlayQueued("jumpFall");
	}

	private void DidLand (){
		animation.Stop("jumpFall");
		animation.Play("jumpLand");
		// Fades jumpLand's weight toward zero so the base layer shows again.
		animation.Blend("jumpLand",0);
	}
}
