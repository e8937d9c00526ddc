/*
 * Plays the level as Program.Execute runs it, through timed frames, keys, clicks, collisions and
 * triggers. It then checks what Host.gui drew, what Host.sounds heard, and where the camera,
 * crane, blocks, tower and knight ended up. Most tests call Dismiss first, because the crane
 * ignores its keys until the keyboard hint is up, as the first test shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level's jobs, through the scene as examples/Play builds it and the frames as it runs them.
/// </summary>
public class LevelTests : Fixture {

	/// <summary>
	/// Drawn compares whole strings, so this must match the princess's label exactly, line break
	/// included.
	/// </summary>
	const string Request = "I'm alone in this crane.\nBring me your love, my Prince.";

	static GameObject[] Blocks { get { return GameObject.FindGameObjectsWithTag("Block"); } }
	static GameManagerScript Manager { get { return GameManagerScript.getGameManager(); } }

	[Fact]
	public void TheLevelStartsOnThePrincessThenTheKnightThenTheKeyboardHint() {
		// The princess speaks between 0.9 and 1.2 seconds in, and by 6.7 seconds the camera is
		// close on the knight, at z above -2.5.
		Do("wait 0.9");
		Assert.Null(Drawn("Label", Request));
		Do("wait 0.3");
		Assert.NotNull(Drawn("Label", Request));
		Do("wait 5.5");
		Assert.True(CameraPosition.z > -2.5f);
		// Crane keys pressed before the hint do nothing: the hook stays at 0 and only one block
		// exists.
		Do("hold D 0.5", "press S");
		Assert.Equal(0, Obj("Hook").transform.position.x);
		Assert.Single(Blocks);
		Do("wait 1.5");
		Assert.True(CameraPosition.z < -8);
		Assert.Null(Drawn("Texture", "keyboard"));
		Do("wait 0.4");
		Assert.NotNull(Drawn("Texture", "keyboard"));
	}

	[Fact]
	public void AClickDismissesTheHintStartsTheMusicAndOptionsAndTheClock() {
		// A click anywhere, here at 500 300, dismisses the hint, and the clock follows: 00:00 at
		// first, then 00:01 1.2 seconds later.
		Do("wait 9.2", "click 500 300", "wait 1");
		Assert.Null(Drawn("Texture", "keyboard"));
		Assert.Contains("levelMusic", Host.sounds);
		Assert.NotNull(Drawn("Button", "Options"));
		Do("wait 1.6");
		Assert.NotNull(Drawn("Label", "00:00"));
		Do("wait 1.2");
		Assert.NotNull(Drawn("Label", "00:01"));
	}

	[Fact]
	public void TheCraneSlidesWithItsBlockAndSnapsToTheNextWholeUnit() {
		Dismiss();
		GameObject block = Spawner.getCurrentBlock();
		// Holding D for 1.1 seconds leaves the hook on the whole unit 5 with the hanging block
		// under it, and the camera pulled back past z -12.5.
		Do("hold D 1.1", "wait 0.5");
		Assert.Equal(5, Obj("Hook").transform.position.x);
		Assert.Equal(5, block.transform.position.x);
		Assert.True(CameraPosition.z < -12.5f);
		// A longer hold ends at 9, and 0.6 seconds of A brings the hook three units back, to 6.
		Do("hold D 3", "wait 0.5");
		Assert.Equal(9, Obj("Hook").transform.position.x);
		Do("hold A 0.6", "wait 0.5");
		Assert.Equal(6, Obj("Hook").transform.position.x);
	}

	[Fact]
	public void WTurnsTheBlockAndSDropsItStraightDownThenANewBlockHangs() {
		Dismiss();
		Transform block = Spawner.getCurrentBlock().transform;
		float before = block.rotation.eulerAngles.z;
		Do("press W", "wait 0.5");
		// Adding 360 before the modulo keeps a turn that wraps past zero positive: a turn from 270
		// to 0 gives (0 - 270 + 360) % 360 = 90.
		Assert.Equal(90, (block.rotation.eulerAngles.z - before + 360) % 360, 3);
		Host.keys.Add(KeyCode.D);
		// S pressed while the crane slides leaves the block on the hook.
		Do("wait 0.1", "press S");
		Host.keys.Clear();
		Assert.NotNull(block.parent);
		Do("wait 1", "press S", "wait 0.5");
		Assert.Null(block.parent);
		// A drop from a settled crane falls straight below the hook. The block stays current until
		// a new one hangs half a second later.
		Assert.Equal(Obj("Hook").transform.position.x, block.position.x);
		Assert.True(block.position.y < 10);
		Assert.Same(block.gameObject, Spawner.getCurrentBlock());
		Assert.True(CameraPosition.z > -12.5f);
		Do("wait 0.5");
		Assert.NotSame(block.gameObject, Spawner.getCurrentBlock());
		Assert.Equal(2, Blocks.Length);
	}

	[Fact]
	public void ALandedBlockSoundsOnceAndShakesTheCameraWhichStaysOnTheCrane() {
		Dismiss();
		Do("hold D 0.2", "wait 1", "press S");
		// Frames run one at a time until the landing sound, so sampling starts at the landing.
		while (!Host.sounds.Contains("hitGround"))
			Host.Frame();
		float landedAt = CameraPosition.y;
		float highest = landedAt;
		for (int i = 0; i < 60; i++) {
			Host.Frame();
			// Clamping between the highest value so far and 100 keeps a running maximum of the
			// camera height.
			highest = Mathf.Clamp(CameraPosition.y, highest, 100);
		}
		Assert.True(highest > landedAt + 0.3f);
		Do("wait 2");
		Assert.Single(Host.sounds, s => s == "hitGround");
		Assert.True(CameraPosition.z < -13);
	}

	[Fact]
	public void SparksOnEveryGroundHitAndOnTheFirstBlockHitGoAfterHalfASecond() {
		// Only the first block-on-block contact makes sparks, while every ground contact does, and
		// each set of sparks goes after half a second.
		Do("wait 0.1", "collide Block Block");
		Assert.NotNull(Obj("Sparks(Clone)"));
		Do("wait 0.6");
		Assert.Null(Obj("Sparks(Clone)"));
		Do("collide Block Block");
		Assert.Null(Obj("Sparks(Clone)"));
		Do("collide Block Ground");
		Assert.NotNull(Obj("Sparks(Clone)"));
	}

	[Fact]
	public void TheKnightAtThePrincessCompletesTheLevelOnce() {
		Dismiss();
		Do("press S", "wait 2", "hold RightArrow 0.5");
		// The points are read before the princess is reached, because the completion label must
		// echo this number.
		int points = Obj("Main Camera").GetComponent<GameEngine>().getPointsForLevel();
		Do("trigger Ksieznicka Player", "wait 1", "trigger Ksieznicka Player");
		Assert.Single(Host.sounds, s => s == "completed");
		Assert.NotNull(Drawn("Label", "I feel better but could you\nbring me a hamburger?\nI will reward you with " + points + " kisses"));
		Assert.NotNull(Drawn("Label", "Tower height: 10 Kisses: " + points));
		Assert.Equal(1, Manager.getFinishedLevel());
		Assert.Equal(points, Manager.getStoredPoints());
		Do("wait 2.1");
		Assert.Contains("singing", Host.sounds);
		Do("wait 2");
		// With one level finished the tower rises to -7. That is two units above a new game's -9
		// and two below level 2's -5.
		Assert.Equal(-7, Obj("Tower").transform.position.y, 1);
		Assert.Single(Blocks);
		Assert.NotNull(Spawner.getCurrentBlock().transform.parent);
		Assert.Equal(new Vector3(-5, 0, 0), Knight.transform.position);
	}

	[Fact]
	public void AFastBlockOnTheHeadKillsTheKnightOnceAndTheLevelRestarts() {
		Dismiss();
		Do("press S", "wait 0.3", "trigger Head Block");
		Assert.True(Controller.isDead());
		Assert.Equal("dying", Knight.animation.playing);
		Controller.Spawn();
		// A second hit after Spawn leaves the knight alive.
		Do("trigger Head Block");
		Assert.False(Controller.isDead());
		Do("hold RightArrow 0.5", "wait 0.5");
		Assert.NotNull(Drawn("Label", "Prince has died!\nTry once more"));
		Do("wait 2.5");
		// 2.5 seconds after the death message the level restarts, with the knight back at -5 and
		// one block hanging.
		Assert.Equal(new Vector3(-5, 0, 0), Knight.transform.position);
		Assert.Single(Blocks);
		Assert.NotNull(Spawner.getCurrentBlock().transform.parent);
	}

	[Fact]
	public void TheOptionsMenuRestartsSwitchesSoundAndMusicStartsANewGameAndGoesBack() {
		Dismiss();
		// Completes the level, drops the next block, then opens the options menu with a click at
		// 50 30.
		Do("press S", "wait 2", "trigger Ksieznicka Player", "wait 4", "press S", "wait 2", "click 50 30", "wait 1");
		// Host.gui holds this frame's calls in order, so the buttons must be drawn in exactly this
		// order.
		Assert.Equal(new[] { "Restart level", "Sound off", "Music off", "New game", "Back" }, Host.gui.Where(c => c.kind == "Button").Select(c => c.text));
		AudioSource music = Obj("GameManager").GetComponent<AudioSource>();
		Click("Sound off");
		Assert.NotNull(Drawn("Button", "Sound on"));
		// Sound off is stored as 1 under AIC_SOUNDKEY and mutes the princess's source.
		Assert.Equal(1, PlayerPrefs.GetInt("AIC_SOUNDKEY"));
		Assert.True(Obj("Princess").GetComponent<AudioSource>().mute);
		Click("Music off");
		Assert.False(music.isPlaying);
		Click("Music on");
		Assert.True(music.isPlaying);
		Click("Restart level");
		Do("wait 1");
		Assert.Single(Blocks);
		Assert.NotNull(Drawn("Label", "00:00"));
		Do("click 50 30", "wait 1");
		Click("New game");
		Do("wait 3");
		Assert.Equal(0, Manager.getFinishedLevel());
		Assert.NotNull(Drawn("Label", "Tower height: 10 Kisses: 0"));
		// A new game clears the finished level, so the tower goes back to -9.
		Assert.Equal(-9, Obj("Tower").transform.position.y, 1);
		Do("click 50 30", "wait 1");
		Click("Back");
		Do("wait 1");
		Assert.Null(Drawn("Button", "Back"));
		Assert.NotNull(Drawn("Button", "Options"));
	}

	[Fact]
	public void ASavedLevelRaisesTheTowerWhenTheNextRunStarts() {
		// The level and points are saved before Scene.Build, so the rebuilt scene starts from
		// them.
		PersistentDataLoader saved = new PersistentDataLoader();
		saved.setFinishedLevel(2);
		saved.storePoints(500);
		Scene.Build();
		Do("wait 3");
		Assert.Equal(-5, Obj("Tower").transform.position.y, 1);
		Assert.NotNull(Drawn("Label", "Tower height: 14 Kisses: 500"));
	}

	[Fact]
	public void WhenTheKnightMovesTheCameraGoesBackToHim() {
		Dismiss();
		Do("hold D 1", "wait 1");
		Assert.True(CameraPosition.z < -12.5f);
		Do("hold RightArrow 2");
		Assert.True(CameraPosition.z > -12.5f);
	}

	[Fact]
	public void TheSkyTintMovesEveryNinthFrameAndTurnsAtTheEndsAndEscapeQuits() {
		Material sky = RenderSettings.skybox;
		// Index i is the number of frames run before this one, so red rising at 9, 18 and 27 means
		// one step every ninth frame.
		int[] changes = Enumerable.Range(0, 30).Where(i => {
			float before = sky.GetColor("_Tint").r;
			Host.Frame();
			return sky.GetColor("_Tint").r > before;
		}).ToArray();
		Assert.Equal(new[] { 9, 18, 27 }, changes);
		// Red at its top end must start moving down, and red at 0 must start moving up.
		sky.SetColor("_Tint", new Color(1, 0.5f, 0.5f, 1));
		Do("wait 0.2");
		Assert.True(sky.GetColor("_Tint").r < 1);
		sky.SetColor("_Tint", new Color(0, 0.5f, 0.5f, 1));
		Do("wait 0.2");
		Assert.True(sky.GetColor("_Tint").r > 0);
		// Escape must make Execute return false and set Host.quit.
		Assert.False(Program.Execute("press Escape"));
		Assert.True(Host.quit);
	}
}
