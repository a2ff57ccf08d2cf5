/*
 * Builds each scene as plain objects and hands them to that scene's scripts through their public
 * fields. LevelSelect, PlayerSelect, Level and AudioTest each call AudioCheck first, and all but
 * AudioTest then add a tagged main camera. Small helpers place objects, add colliders and bodies,
 * and make named clips and text labels. Level shares one Drown prefab among all four players and
 * builds the log and rock prefabs that its spawners are given.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code: the plain objects that each scene's scripts look up or are handed.
/// There is no art: clips are named placeholders and nothing is drawn.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Creates a named object at a world position; most objects in these scenes start here.
	/// </summary>
	static GameObject At(string name, float x, float y, float z)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static TextMesh Label(string name) => new GameObject(name).AddComponent<TextMesh>();

	/// <summary>
	/// Camera.main looks for a live camera tagged "MainCamera", so without this tag it would find
	/// none.
	/// </summary>
	static void MainCamera() => At("Main Camera", 0, 5, -10).AddComponent<Camera>().tag = "MainCamera";

	/// <summary>
	/// The size is the full extent on each axis. Trigger defaults to false, so a box is solid
	/// unless asked otherwise.
	/// </summary>
	static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Adds a Rigidbody and a solid unit box; players, logs and rocks use this.
	/// </summary>
	static GameObject Body(GameObject g)
	{
		g.AddComponent<Rigidbody>();
		Box(g, 1, 1, 1);
		return g;
	}

	// Every scene begins with it: the first makes the one music player, later ones find it.
	public static void AudioCheck()
	{
		var music = Engine.Prefab("AudioManager");
		music.AddComponent<AudioManager>().backgroundMusic = music.AddComponent<AudioSource>();
		new GameObject("AudioManagerCheck").AddComponent<AudioManagerCheck>().audioManager = music;
	}

	public static void LevelSelect()
	{
		AudioCheck();
		MainCamera();
		var menu = new GameObject("LevelSelectMenu").AddComponent<LevelSelectMenu>();
		menu.playerObject = At("Marker", 0, -2, 0);
		menu.player1 = At("Level 1", -4, 0, 0);
		menu.player2 = At("Level 2", 0, 0, 0);
		menu.player3 = At("Level 3", 4, 0, 0);
		menu.textLevel1Name = Label("Level 1 Name");
		menu.textLevel2Name = Label("Level 2 Name");
		menu.textLevel3Name = Label("Level 3 Name");
	}

	public static void PlayerSelect()
	{
		AudioCheck();
		MainCamera();
		var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.playerA = Figure("A", -3);
		menu.playerB = Figure("B", -1);
		menu.playerC = Figure("C", 1);
		menu.playerD = Figure("D", 3);
		menu.textLevelName = Label("Level Name");
	}

	static MoveToPosition Figure(string letter, float x)
	{
		var figure = At("Figure " + letter, x, -5, 0).AddComponent<MoveToPosition>();
		figure.targetObject = At("Spot " + letter, x, 0, 0);
		return figure;
	}

	// The three levels: a raft at the origin with four players, water under it, a finish at its left end.
	public static void Level(string track)
	{
		AudioCheck();
		MainCamera();
		new GameObject("GameController").AddComponent<GameController>().musicLose = Clip("Lose");
		new GameObject("Music").AddComponent<SwitchOnLoad>().newTrack = Clip(track);

		var raft = At("Raft", 0, 0, 0);
		raft.tag = "Raft";
		raft.AddComponent<Rigidbody>();
		var alarm = At("Alarm", 0, 1, 0);
		alarm.AddComponent<Renderer>();
		alarm.transform.parent = raft.transform;
		// The raft box is 16 wide, spanning x from -8 to 8 and y from -0.6 to 0.6, so all four
		// players and the finish at x = -7 lie over it.
		Box(raft, 16, 1.2f, 8);
		raft.AddComponent<RaftController>().alarmModel = alarm;

		var drown = Engine.Prefab("Drown");
		Box(drown, 1, 1, 1);
		drown.AddComponent<Drown>();
		drown.AddComponent<AudioSource>();
		drown.AddComponent<ParticleSystem>();
		drown.AddComponent<particleTruster>();
		for (int n = 1; n <= 4; n++)
		{
			// Players sit 3 apart: n = 1 gives 3 - 7.5 = -4.5, then -1.5, 1.5 and 4.5, symmetric
			// about the raft's centre at the origin.
			var player = Body(At("Player " + n, 3 * n - 7.5f, 1, 0));
			var movement = player.AddComponent<PlayerMovement>();
			movement.drownController = drown;
			movement.kickParticleSys = player.AddComponent<ParticleSystem>();
		}

		// The water trigger is 200 by 200 with its top at y = -3 + 1 = -2, below the raft's bottom
		// at -0.6.
		Box(At("Water", 0, -3, 0), 200, 2, 200, true).tag = "Water";
		var finish = At("Finish", -7, 1, 0);
		Box(finish, 1, 3, 8, true);
		finish.AddComponent<Finish>();

		// Obstacles: a zone that rides onto the raft and throws logs, and a spawner of drifting rocks.
		new GameObject("SpawnedObjects");
		// The log prefab gets a body and ThrowingObject, and it is then given to the zone's
		// trigger as obstacleToAdd.
		var log = Body(Engine.Prefab("Log"));
		log.AddComponent<ThrowingObject>();
		// The zone starts at x = 20, past the raft's right end at 8, with a leftward direction and
		// speed 2.
		var zone = At("Obstacle Zone", 20, 1, 0);
		Box(zone, 1, 5, 18, true);
		var ride = zone.AddComponent<MovingObject>();
		ride.direction = Vector3.left;
		ride.speed = 2;
		var trigger = zone.AddComponent<TriggerStartObject>();
		trigger.obstacleToAdd = log;
		trigger.startPositionOffset = new Vector3(2, 0, 0);
		trigger.objectsDirection = Vector3.left;
		trigger.objectsSpeed = 20;
		trigger.spawnDelay = 0.5f;
		trigger.spawnCount = 3;

		var rock = Body(Engine.Prefab("Rock"));
		var drift = rock.AddComponent<MovingObject>();
		drift.direction = Vector3.left;
		drift.speed = 3;
		var spawner = new GameObject("Spawner").AddComponent<SpawnerBase>();
		spawner.prefabSpawnable = rock;
		// There is a single spawn point at x = 30, beyond the zone; spawnOffset is passed as is.
		spawner.spawnPoints = new[] { At("Spawn Point", 30, 1, 0).transform };
		spawner.spawnOffset = new Vector2(-2, 3);

		// Scenery that loops past.
		var shore = At("Shore", 0, 0, 20).AddComponent<MovingObjectRepeat>();
		shore.direction = Vector3.left;
		shore.speed = 1;
	}

	public static void AudioTest()
	{
		AudioCheck();
		// This scene builds no camera; it holds only the audio check, a music switcher with the
		// "Test" clip and the test menu.
		new GameObject("Music").AddComponent<SwitchOnLoad>().newTrack = Clip("Test");
		new GameObject("AudioMenuTest").AddComponent<AudioMenuTest>();
	}
}
