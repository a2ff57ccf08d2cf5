/*
 * Drives the example game through the Game host, one input line at a time, and checks scenes,
 * saved settings, object state and console output. Each new Game resets the engine's statics, and
 * console output goes into a per-test log, so Debug.Log lines, scene builds and logged exceptions
 * can be asserted on. A frame is 0.02 s, so a line held for N frames is N × 0.02 s of game time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played through the example's scenes on typed input.</summary>
public class GameTests
{
	/// <summary>
	/// Also catches the "scene: name" line that Game prints each time a scene is built.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	Game game;

	public GameTests() => Console.SetOut(log);

	static string Scene => SceneManager.GetActiveScene().name;

	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Clones take their source's name plus "(Clone)", and only active objects that are not
	/// destroyed are found, so this counts the rocks now in play.
	/// </summary>
	static MovingObject[] Rocks() => UnityEngine.Object.FindObjectsOfType<MovingObject>().Where(m => m.name == "Rock(Clone)").ToArray();

	void Start(string scene, params string[] lines)
	{
		game = new Game(scene);
		Play(lines);
	}

	void Play(params string[] lines)
	{
		foreach (var line in lines)
			game.Play(line);
	}

	void Until(string scene)
	{
		// Up to 200 blank frames (4 s) before the assertion fails.
		for (int i = 0; i < 200 && Scene != scene; i++)
			Play("");
		Assert.Equal(scene, Scene);
	}

	// Picks level 1 and joins the given players.
	void ToLevel(string joins)
	{
		// Two different keys on consecutive frames each count as a press; the same key twice in a
		// row would not, because a press needs the key to be up in the frame before.
		Play("UpArrow", "DownArrow");
		Until("PlayerSelectMenu");
		Play(joins, "W");
		Until("LevelRiver");
	}

	void Level(string joins)
	{
		Start("LevelSelectMenu");
		ToLevel(joins);
	}

	[Fact]
	public void LevelSelectCyclesTheLevelsAndMovesOnOnceOneIsPicked()
	{
		Start("LevelSelectMenu", "DownArrow", "160:");
		Assert.Equal("LevelSelectMenu", Scene);
		// The blank lines release the key so that each UpArrow counts as a press; three presses
		// must store level 3 and a fourth must wrap to 1.
		Play("UpArrow", "", "UpArrow", "", "UpArrow");
		Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
		Play("", "UpArrow");
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(GameObject.Find("Level 1").transform.position, GameObject.Find("Marker").transform.position);
		Assert.Equal("Die Hard", Find<TextMesh>("Level 2 Name").text);

		// Frames since the pick: 46 (0.92 s) with the camera unmoved, 146 (2.92 s) with it left of
		// -20 and the menu still up, then 156 (3.12 s) with PlayerSelectMenu loaded.
		Play("DownArrow", "45:");
		Transform camera = Camera.main.transform;
		Assert.Equal(0, camera.position.x);
		Play("100:");
		Assert.True(camera.position.x < -20);
		Assert.Equal("LevelSelectMenu", Scene);
		Play("10:");
		Assert.Equal("PlayerSelectMenu", Scene);
	}

	[Fact]
	public void PlayerSelectStoresTheJoinsAndLoadsTheStoredLevel()
	{
		Start("LevelSelectMenu", "UpArrow", "", "UpArrow", "DownArrow");
		Until("PlayerSelectMenu");
		// Alpha1 is pressed twice with a release between, yet player A must join only once.
		Play("W", "Alpha1", "", "Alpha1", "Alpha3", "20:");
		Assert.Single(log.ToString().Split("player A joined").Skip(1));
		Assert.Equal(GameObject.Find("Spot A").transform.position, GameObject.Find("Figure A").transform.position);
		Assert.Equal(-5, GameObject.Find("Figure B").transform.position.y);
		Assert.Equal("Level Die Hard", Find<TextMesh>("Level Name").text);

		// The menu still shows 146 frames (2.92 s) after W and has moved on to the stored level by
		// frame 156 (3.12 s).
		Play("W", "145:");
		Assert.Equal("PlayerSelectMenu", Scene);
		Play("10:");
		Assert.Equal("LevelRapids", Scene);
		Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { 1, 2, 3, 4 }.Select(n => PlayerPrefs.GetInt("PLAYER_" + n + "_SELECTED")));
	}

	[Fact]
	public void PlayerSelectWithNoStoredLevelLogsAndStays()
	{
		// Reset emptied PlayerPrefs, so no level has been stored before W.
		Start("PlayerSelectMenu", "Alpha2", "W", "160:");
		Assert.Contains("BARFF cannot select level", log.ToString());
		Assert.Equal("PlayerSelectMenu", Scene);
	}

	[Fact]
	public void AJoinedPlayerWalksAlongItsStickAndOneWhoDidNotIsOff()
	{
		Level("Alpha1");
		Transform player = GameObject.Find("Player 1").transform;
		// Axes are cleared after every frame, so the stick value is held again in each of the 25
		// frames (0.5 s); 1.3 to 1.6 units of travel is 2.6 to 3.2 units per second.
		Play("25: L_XAxis_1=1");
		Assert.InRange(player.position.x, -4.5f + 1.3f, -4.5f + 1.6f);
		Assert.Equal(1, (player.localRotation * new Vector3(0, 0, 1)).x, 3);
		Play("L_YAxis_1=-1", "");
		Assert.True(player.position.z > 0);

		var body = player.GetComponent<Rigidbody>();
		// The stub's physics adds no gravity or drag, so the drop from 5 to 0.25 in one frame
		// comes from the game's own scripts.
		body.velocity = new Vector3(0, 5, 0);
		Play("");
		Assert.Equal(0.25f, body.velocity.y, 3);

		Assert.Null(GameObject.Find("Player 2"));
		Assert.True(UnityEngine.Object.FindObjectOfType<GameController>().PlayersDrowned[1]);
	}

	[Fact]
	public void AKickPushesWhatIsAheadButNotTheRaft()
	{
		Level("Alpha1");
		// A free box one unit to the right of x = -4.5, with a body and a unit box collider.
		var box = new GameObject("Box");
		box.transform.position = new Vector3(-3.5f, 1, 0);
		var body = box.AddComponent<Rigidbody>();
		box.AddComponent<BoxCollider>();
		Play("X_1", "");
		Assert.True(body.velocity.x > 1000);
		Assert.Equal(new Vector3(), Find<Rigidbody>("Raft").velocity);
		Assert.True(Find<Rigidbody>("Player 1").velocity.x < 10);
		Assert.Equal(1, Find<ParticleSystem>("Player 1").particleCount);
		// The right trigger held for 3 frames must count as one more kick, not three.
		Play("3: TriggersR_1=1");
		Assert.Equal(2, Find<ParticleSystem>("Player 1").particleCount);
	}

	[Fact]
	public void APlayerWhoWalksOffTheRaftFallsIntoTheWaterAndDrowns()
	{
		Level("Alpha1 Alpha2");
		bool[] drowned = UnityEngine.Object.FindObjectOfType<GameController>().PlayersDrowned;
		// 30 frames (0.6 s) walking left keep player 1 out of the water; 90 in all (1.8 s) drown
		// it, while player 2 stays dry.
		Play("30: L_XAxis_1=-1");
		Assert.False(drowned[0]);
		Play("60: L_XAxis_1=-1");
		Assert.Equal(new[] { true, false }, drowned.Take(2));
		Assert.True(Find<PlayerMovement>("Player 1").drownController.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheRaftTiltedPastItsLimitSinks()
	{
		Level("Alpha1");
		var raft = GameObject.Find("Raft");
		var controller = UnityEngine.Object.FindObjectOfType<GameController>();
		raft.transform.rotation = Quaternion.Euler(15, 0, 0);
		Play("");
		Assert.Equal(0.35f, Find<Renderer>("Alarm").material.color.a, 3);
		Assert.False(controller.raftSinks);

		raft.transform.rotation = Quaternion.Euler(0, 0, -31);
		Play("");
		Assert.True(controller.raftSinks);
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, raft.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void WhenEveryJoinedPlayerHasDrownedTheGameIsOverAfterThreeSeconds()
	{
		Level("Alpha1");
		// The extra frame runs the level's Start calls before the flag is set; 146 frames (2.92 s)
		// in, the level is still running, and 156 (3.12 s) load GameOver.
		Play("");
		UnityEngine.Object.FindObjectOfType<GameController>().PlayersDrowned[0] = true;
		Play("145:");
		Assert.Equal("LevelRiver", Scene);
		var music = UnityEngine.Object.FindObjectOfType<AudioManager>().backgroundMusic;
		Assert.Equal(("Lose", 0.75f), (music.clip.name, music.volume));
		Play("10:");
		Assert.Equal("GameOver", Scene);
	}

	[Fact]
	public void ASunkRaftEndsTheGameAfterThreeSecondsAndCanRestartTheLevel()
	{
		Level("Alpha1");
		var controller = UnityEngine.Object.FindObjectOfType<GameController>();
		controller.restartSameLevel = true;
		controller.raftSinks = true;
		Play("145:");
		// Object's == counts a destroyed object as null, so the controller is alive before the
		// reload and null once the scene has been rebuilt.
		Assert.True(controller != null);
		Play("10:");
		Assert.True(controller == null);
		Assert.Equal("LevelRiver", Scene);
	}

	[Fact]
	public void BothPlayersAtTheFinishInEitherOrderEndTheLevel()
	{
		Level("Alpha1 Alpha2");
		Play("100: L_XAxis_2=-1");
		Assert.Contains("I finished Player 2 (PlayerMovement)", log.ToString());
		Assert.DoesNotContain("Ending Game", log.ToString());
		// One frame per line, at most 60 frames (1.2 s), until the game logs that it is ending.
		for (int i = 0; i < 60 && !log.ToString().Contains("Ending Game"); i++)
			Play("L_XAxis_1=-1");
		Vector3 camera = Camera.main.transform.position;
		Play("145:");
		Assert.True(Camera.main.transform.position.x < camera.x - 10 && Camera.main.transform.position.y > camera.y + 2);
		Assert.Equal("LevelRiver", Scene);
		Play("10:");
		Assert.Equal("LevelSelectMenu", Scene);
	}

	[Fact]
	public void OneMusicPlayerLivesFromTheFirstSceneIntoTheLevelAndThroughAReload()
	{
		Start("LevelSelectMenu", "");
		var manager = Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>());
		ToLevel("Alpha1");
		Play("");
		Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>()));
		var music = manager.backgroundMusic;
		Assert.Same(manager.GetComponent<AudioSource>(), music);
		Assert.Equal(("River", 0.3f, true), (music.clip.name, music.volume, music.isPlaying));

		music.volume = 0.5f;
		// The load takes effect in the Flush of the next frame; a volume of 0.5 that survives
		// shows the music object was kept rather than rebuilt.
		SceneManager.LoadScene("LevelRiver");
		Play("", "");
		Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>()));
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void AnyKeyLoadsTheAudioTest()
	{
		Start("AudioTest", "", "", "");
		Assert.Single(log.ToString().Split("scene: AudioTest").Skip(1));
		// Any held name makes anyKey true, so B_4 builds AudioTest a second time.
		Play("B_4");
		Assert.Equal(2, log.ToString().Split("scene: AudioTest").Length - 1);
	}

	[Fact]
	public void TheRaftEnteringAZoneReleasesItsObstaclesOnce()
	{
		Level("Alpha1");
		var zone = UnityEngine.Object.FindObjectOfType<TriggerStartObject>();
		zone.transform.position = new Vector3(8.4f, 1, 0);
		Play("");
		var first = Assert.Single(UnityEngine.Object.FindObjectsOfType<ThrowingObject>());
		Assert.Same(GameObject.Find("SpawnedObjects").transform, first.transform.parent);
		Assert.Equal(new Vector3(10.4f, 1, 0), first.transform.position);
		Assert.Equal((Vector3.left, 20f), (first.direction, first.speed));

		// Counted after 21, 31 and 61 frames: one, then still one, then two, then three.
		Play("20:");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<ThrowingObject>());
		Play("10:");
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ThrowingObject>().Length);
		Play("30:");
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ThrowingObject>().Length);

		// Away for one frame ends the overlap and back again starts a new one, yet the zone
		// releases nothing more.
		zone.transform.position = new Vector3(30, 1, 0);
		Play("");
		zone.transform.position = new Vector3(0, 1, 0);
		Play("30:");
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ThrowingObject>().Length);
	}

	[Fact]
	public void AZoneWithNoRaftOrSpawnedObjectsSaysSo()
	{
		Start("GameOver");
		new GameObject("Zone").AddComponent<TriggerStartObject>();
		Play("");
		Assert.Contains("Add a Raft Object", log.ToString());
		Assert.Contains("Add a gameObject 'SpawnedObjects'", log.ToString());
	}

	[Fact]
	public void TheSpawnerReleasesARockEveryInitialSpawnTimeUnlessRetimed()
	{
		Level("Alpha1");
		var spawner = UnityEngine.Object.FindObjectOfType<SpawnerBase>();
		spawner.spawnOffset = new Vector2(1, 2);
		// No rock after 148 frames (2.96 s) and one after 152 (3.04 s), so the first release falls
		// near 3 s.
		Play("148:");
		Assert.Empty(Rocks());
		Play("4:");
		Vector3 at = Assert.Single(Rocks()).transform.position;
		Assert.Equal((1f, 1f), (at.y, at.z));

		spawner.bEnableRandomizeSpawnTime = true;
		spawner.spawnTimeRange = new Vector2(1, 2);
		Play("150:");
		Assert.Equal(2, Rocks().Length);
		Play("50:");
		Assert.Equal(3, Rocks().Length);

		spawner.prefabSpawnable = null;
		Play("50:");
		Assert.Contains("Please set a Prefab at this Spawner (SpawnerBase) spawner...", log.ToString());
	}

	[Fact]
	public void ObstaclesTravelOrAreThrownAndAreRemovedOutOfView()
	{
		Level("Alpha1");
		Play("152:");
		var rock = Assert.Single(Rocks());
		float x = rock.transform.position.x;
		Play("10:");
		// 0.6 units in 10 frames (0.2 s) is 3 units per second to the left.
		Assert.Equal(x - 0.6f, rock.transform.position.x, 3);
		rock.transform.position = new Vector3(-49.99f, 1, 0);
		Play("");
		Assert.True(rock == null);
		Assert.Contains("Remove Object Rock(Clone) (MovingObject)", log.ToString());

		UnityEngine.Object.FindObjectOfType<TriggerStartObject>().transform.position = new Vector3(8.4f, 1, 0);
		Play("", "");
		var thrown = Assert.Single(UnityEngine.Object.FindObjectsOfType<ThrowingObject>());
		Vector3 velocity = thrown.GetComponent<Rigidbody>().velocity, from = thrown.transform.position;
		Assert.True(velocity.x < 0);
		Play("");
		// With no gravity in the stub, a thrown body keeps its velocity and moves by velocity ×
		// 0.02 each frame.
		Assert.Equal(velocity, thrown.GetComponent<Rigidbody>().velocity);
		Assert.Equal(from.x + velocity.x * 0.02f, thrown.transform.position.x, 4);
		thrown.transform.position = new Vector3(0, 0, 51);
		Play("");
		Assert.True(thrown == null);
	}

	[Fact]
	public void SceneryJumpsRightOnceItsOffsetLeftOfItsStart()
	{
		Level("Alpha1");
		var shore = UnityEngine.Object.FindObjectOfType<MovingObjectRepeat>();
		// At speed 50, 22 frames (0.44 s) carry it 22 units left of x = 0; the next frame must
		// jump it to 22.25.
		shore.speed = 50;
		Play("22:");
		Assert.Equal(-22, shore.transform.position.x, 3);
		Play("");
		Assert.Equal(22.25f, shore.transform.position.x, 3);
	}

	[Fact]
	public void SplashesPlayBelowTheWaterlineAndStopAboveIt()
	{
		Level("Alpha1");
		GameObject drown = Find<PlayerMovement>("Player 1").drownController;
		var splash = drown.GetComponent<ParticleSystem>();
		foreach (var (y, playing) in new[] { (-1f, true), (0f, true), (1f, false) })
		{
			drown.transform.position = new Vector3(-4.5f, y, 0);
			Play("");
			Assert.Equal(playing, splash.isPlaying);
		}
	}
}
