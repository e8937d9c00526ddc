using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's frame loop: builds the level, then reads the typed commands from standard input, one
/// a line, and runs their frames of 1/60 s until the input ends or the game quits.
/// </summary>
public static class Program {

	public static void Main() {
		Scene.Build();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	/// <summary>
	/// Runs one command; a line it cannot read is said so and skipped. False once the game quit.
	/// </summary>
	public static bool Execute(string line) {
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.Length == 0 ? "" : words[0] + words.Length) {
				case "":
					break;
				case "wait2":
					Frames(Seconds(words[1]));
					break;
				case "press2":
					Hold(Enum.Parse<KeyCode>(words[1]), 1);
					break;
				case "hold3":
					Hold(Enum.Parse<KeyCode>(words[1]), Seconds(words[2]));
					break;
				case "click3":
					Host.mouse = new Vector3(Number(words[1]), Screen.height - Number(words[2]), 0);
					Host.mouseButton = true;
					Frames(1);
					Host.mouseButton = false;
					Frames(1);
					break;
				case "trigger3":
					Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
					break;
				case "collide3":
					GameObject target = Find(words[1]);
					ContactPoint contact = new ContactPoint { point = target.transform.position };
					target.SendMessage("OnCollisionEnter", new Collision { gameObject = Find(words[2]), contacts = new[] { contact } });
					break;
				case "show1":
					Show();
					break;
				default:
					throw new FormatException("no such command");
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException) {
			Console.WriteLine("cannot read \"" + line + "\": " + e.Message);
		}
		return !Host.quit;
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static int Seconds(string word) {
		return (int)Math.Round(Number(word) * 60);
	}

	static void Frames(int count) {
		for (int i = 0; i < count && !Host.quit; i++) {
			Host.Frame();
		}
	}

	// The key is down for the frames, then up for one.
	static void Hold(KeyCode key, int frames) {
		Host.keys.Add(key);
		Frames(frames);
		Host.keys.Remove(key);
		Frames(1);
	}

	// An object by name or tag, the newest where several match.
	static GameObject Find(string name) {
		GameObject found = ((GameObject[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject))).LastOrDefault(g => g.name == name || g.tag == name);
		if (found == null) {
			throw new FormatException("no object " + name);
		}
		return found;
	}

	static void Show() {
		foreach (GUICall call in Host.gui) {
			Console.WriteLine("  " + call);
		}
		GameObject knight = Find("Player");
		Console.WriteLine("  camera " + Find("Main Camera").transform.position + ", tower " + Find("Tower").transform.position
			+ ", crane " + Find("Hook").transform.position + ", knight " + knight.transform.position);
		Console.WriteLine("  blocks: " + string.Join(", ", GameObject.FindGameObjectsWithTag("Block").Select(b => b.name + " " + b.transform.position)));
		AudioSource[] playing = ((AudioSource[])UnityEngine.Object.FindSceneObjectsOfType(typeof(AudioSource))).Where(a => a.isPlaying && !a.mute && a.clip != null).ToArray();
		Console.WriteLine("  knight's animation: " + knight.animation.playing + "; playing: " + string.Join(", ", playing.Select(a => a.clip.name)));
	}
}
