using UnityEngine;

/// <summary>
/// The host's part: the level's objects, with the names, tags and components the scripts find, as
/// the level's Unity scene holds them. Blank textures and named clips stand for the art and sound.
/// </summary>
public static class Scene {

	/// <summary>
	/// Starts with Host.Reset, so every call builds the level afresh. The tests call it again after
	/// saving data to begin a new run.
	/// </summary>
	public static void Build() {
		Host.Reset();
		// A prefab stays out of the scene. Its scripts don't wake while it is filled in, and the
		// scene only ever holds clones of it.
		GameObject manager = Host.Prefab("GameManager");
		GameManagerScript managerScript = manager.AddComponent<GameManagerScript>();
		manager.AddComponent<AudioSource>();
		LevelMusic music = manager.AddComponent<LevelMusic>();
		music.clip = new AudioClip("levelMusic");
		managerScript.levelMusics = new LevelMusic[] { music };
		managerScript.loadingSkin = Skin(manager);
		managerScript.hitGroundClip = new AudioClip("hitGround");

		// Unity sets a scene object's fields before its Awake; cloning a filled-in prefab does the same.
		GameObject loader = Host.Prefab("GameManagerLoader");
		loader.AddComponent<GameManagerInstantiate>().prefabGameManager = manager.transform;
		// Instantiate names the clone "GameManagerLoader(Clone)". The name is set back so that a
		// lookup by the scene's name finds it.
		Object.Instantiate(loader).name = "GameManagerLoader";

		// Objects from Make are already in the scene, so each script's Awake runs as it is added,
		// before the fields assigned after it.
		GameObject camera = Make("Main Camera", "MainCamera", new Vector3(0, 6, -12), null);
		camera.AddComponent<AudioSource>();
		GameEngine engine = camera.AddComponent<GameEngine>();
		engine.messageSkin = Skin(camera);
		engine.smallerMessageSkin = Skin(camera);
		engine.smallerTimeMessageSkin = Skin(camera);
		engine.spotLight = Make("Spot Light", "Untagged", new Vector3(0, 10, -5), null).transform;
		engine.keyboartTexture = new Texture("keyboard", 200, 100);
		engine.startClip = new AudioClip("start");
		engine.completedClip = new AudioClip("completed");
		engine.lostCLip = new AudioClip("lost");

		Transform tower = Make("Tower", "Untagged", new Vector3(0, -9, 0), null).transform;
		GameObject crane = Make("Crane", "Crane", new Vector3(0, 12, 0), tower);
		crane.AddComponent<AudioSource>();
		GameObject hook = Make("Hook", "Untagged", new Vector3(0, 11, 0), crane.transform);
		hook.AddComponent<AudioSource>().clip = new AudioClip("craneMove");
		hook.AddComponent<CraneHangMove>();
		CraneSpawnBlocker spawner = crane.AddComponent<CraneSpawnBlocker>();
		spawner.blocksParent = hook;
		spawner.spawnPoint = Make("SpawnPoint", "Untagged", new Vector3(0, 11, 0), hook.transform);
		spawner.dropSound = new AudioClip("drop");
		spawner.rotateSound = new AudioClip("rotate");
		GameObject sparks = Host.Prefab("Sparks");
		// The block prefabs are out of the scene, so a search by the "Block" tag finds only the
		// spawned copies.
		spawner.blocksPrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject block = Host.Prefab("Block" + (i + 1));
			block.tag = "Block";
			block.AddComponent<BlockScript>().sparkPrefab = sparks;
			block.AddComponent<Collider>();
			block.AddComponent<AudioSource>();
			spawner.blocksPrefabs[i] = block;
		}

		GameObject princess = Make("Princess", "Ksieznicka", new Vector3(4, 12.5f, 0), tower);
		princess.AddComponent<Collider>();
		princess.AddComponent<AudioSource>();
		KsiezniczkaCollider princessScript = princess.AddComponent<KsiezniczkaCollider>();
		princessScript.princessClip = new AudioClip("princess");
		princessScript.yeah = new AudioClip("yeah");

		GameObject knight = Make("Knight", "Player", new Vector3(-5, 0, 0), null);
		knight.AddComponent<CharacterController>();
		knight.AddComponent<Collider>();
		knight.AddComponent<AudioSource>();
		knight.AddComponent<Animation>();
		knight.AddComponent<PlatformerControllerCs>().singingClip = new AudioClip("singing");
		knight.AddComponent<PlayerActionsScript>();
		Transform neck = Make("Neck", "Untagged", new Vector3(-5, 1.5f, 0), Make("Body", "Untagged", new Vector3(-5, 1, 0), knight.transform).transform).transform;
		GameObject head = Make("Head", "Untagged", new Vector3(-5, 1.8f, 0), neck);
		head.AddComponent<Collider>();
		head.AddComponent<KnightHeadCOlllider>();

		Make("Ground", "Ground", Vector3.zero, null).AddComponent<Collider>();
		RenderSettings.skybox = new Material();
		// Mid grey. The tests watch the red part of this tint rise and turn.
		RenderSettings.skybox.SetColor("_Tint", new Color(0.5f, 0.5f, 0.5f, 1));
		Make("Sky", "Untagged", Vector3.zero, null).AddComponent<RaldaraSkyBoxColorChange>();
	}

	static GameObject Make(string name, string tag, Vector3 position, Transform parent) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		// The parent is set after the position and keeps the world position, so every position
		// passed here is a world one: the Hook at y 11 hangs 1 below the Crane at y 12.
		go.transform.parent = parent;
		return go;
	}

	static MultiResSkin Skin(GameObject owner) {
		MultiResSkin skin = owner.AddComponent<MultiResSkin>();
		skin.lowResSkin = new GUISkin();
		skin.hiResSkin = new GUISkin();
		return skin;
	}
}
