/*
 * Drives the knight with frame commands and with keys put straight into Host.keys, then checks his
 * motion, jump and death through his position, the controller's state and the clip on top of his
 * Animation.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The knight's controller with PlayerActionsScript, in the level as examples/Play builds it.
/// </summary>
public class KnightTests : Fixture {

	[Fact]
	public void HoldingRightWalksTheKnightAndFire2MakesHimRun() {
		Host.keys.Add(KeyCode.RightArrow);
		Do("wait 0.5");
		Assert.True(Controller.IsMoving());
		Assert.Equal("walk", Knight.animation.playing);
		// He starts at x = -5, so adding 5 gives the distance walked in the first half second.
		float walked = Knight.transform.position.x + 5;
		Assert.True(walked > 1);
		Host.keys.Add(KeyCode.LeftShift);
		Do("wait 0.5");
		Assert.Equal("run", Knight.animation.playing);
		// Running must cover more than 1.5 times the walked distance in the same half second: a
		// walk of 2 needs a run of more than 3.
		Assert.True(Knight.transform.position.x + 5 - walked > 1.5f * walked);
		Host.keys.Clear();
		Do("wait 0.1");
		Assert.False(Controller.IsMoving());
	}

	[Fact]
	public void UpJumpsAndTheKnightLandsWithDidJumpAndDidLand() {
		Do("wait 0.1", "press UpArrow");
		Assert.True(Knight.transform.position.y > 0);
		Assert.True(Controller.GetHangTime() > 0);
		Assert.Equal("jump", Knight.animation.playing);
		Do("wait 2");
		Assert.Equal(0, Knight.transform.position.y);
		Assert.Equal(0, Controller.GetHangTime());
		Assert.Equal("idle", Knight.animation.playing);
	}

	[Fact]
	public void OnDeathStopsTheKnightAndSpawnBringsHimBackAlive() {
		Do("hold RightArrow 0.5");
		Knight.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		Vector3 where = Knight.transform.position;
		Do("hold RightArrow 0.5", "press UpArrow");
		// The hold and the jump both come after OnDeath, so an unchanged position shows that a
		// dead knight ignores input.
		Assert.True(Controller.isDead());
		Assert.Equal(where, Knight.transform.position);
		Assert.Equal("dying", Knight.animation.playing);
		Controller.Spawn();
		Assert.False(Controller.isDead());
		Assert.Equal(new Vector3(-5, 0, 0), Knight.transform.position);
	}
}
