using UnityEngine;

// Helper class holding all jumping related variables in the PlatformerControllerCs
// Mainly used to make everything a bit more tidy
public class PlatformerControllerJumping {
	public float extraHeight; // how much extra height to the jump this gives
	public bool jumping = false; // are we jumping atm?
	public bool enabled = true; // is jumping enabled?
	public float height = 1.0f; // initial jump height
	public bool reachedApex = false; // has the apex been reached?
	/// <summary>
	/// repeatTime and timeout are both in seconds, 0.05 and 0.15.
	/// </summary>
	public float repeatTime = 0.05f; // min time between 2 jumps
	public float timeout = 0.15f; // timeframe after in air that the button still can be down
	/// <summary>
	/// Starting at -10 puts the last press long before game start, older than any timeout.
	/// </summary>
	public float lastButtonTime = -10f; // last time the button has been pressed
	public float lastStartHeight = 0f;
	public float lastTime = -1; // last time the jump has been executed
}
