using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new scene as examples/Play builds it, with its own PlayerPrefs file, and
/// runs frames through the typed commands.
/// </summary>
public abstract class Fixture : IDisposable {

	protected Fixture() {
		Host.prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Scene.Build();
	}

	public void Dispose() {
		File.Delete(Host.prefsFile);
		Screen.width = 960;
		Screen.height = 640;
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands)
			Program.Execute(command);
	}

	// Waits for the keyboard hint and dismisses it with Space.
	protected static void Dismiss() {
		Do("wait 9.1", "press Space", "wait 0.5");
	}

	protected static GUICall Drawn(string kind, string text) {
		return Host.gui.LastOrDefault(c => c.kind == kind && c.text == text);
	}

	// Clicks the middle of a button drawn in the last frame.
	protected static void Click(string caption) {
		Rect r = Drawn("Button", caption).rect;
		Do("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
	}

	protected static GameObject Obj(string name) {
		return GameObject.Find(name);
	}

	protected static Vector3 CameraPosition { get { return Obj("Main Camera").transform.position; } }
	protected static GameObject Knight { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static PlatformerControllerCs Controller { get { return Knight.GetComponent<PlatformerControllerCs>(); } }
	protected static CraneSpawnBlocker Spawner { get { return GameObject.FindGameObjectWithTag("Crane").GetComponent<CraneSpawnBlocker>(); } }
}
