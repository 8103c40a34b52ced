// The start: does the engine's part for the game's scripts. It builds each level scene in code as
// the level scene holds it, calls Awake, Start and Update as Unity does, and races the demo's
// levels in order with the finish times given.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A level scene as the level files hold it, with the inspector's fields set.
/// </summary>
public class LevelScene
{
	public GameStateScript state;
	public GameInitScript init;
	public Transform cam;
	public Rigidbody crate;
	public Rigidbody sleeper;
	public ExplosionTrigger explosion;

	public LevelScene(LevelData level, int car, bool withSleeper)
	{
		GameObject stateObject = new GameObject("GameState");
		state = stateObject.AddComponent<GameStateScript>();
		stateObject.AddComponent<InGameUIScript>();
		stateObject.AddComponent<AudioSource>();
		stateObject.AddComponent<PraiseScript>();
		state.announcer = stateObject.AddComponent<AnnouncerAudioHandler>();
		state.announcer.missionRecordSound = new AudioClip("record");
		state.announcer.missionSuccessSound = new AudioClip("success");
		state.announcer.missionFailSound = new AudioClip("fail");
		state.medalTimes = new float[] { 61.24f, 70, 80 };
		state.carPrototypes = new Transform[] { makeCar("Monster"), makeCar("Schoolbus") };

		// The menu selects on the kept state; a first scene carries its own selection.
		if (GameStateScript.main == null)
		{
			state.selectedLevel = level;
			state.selectedCar = car;
		}
		else
		{
			state.setSelectedLevel(level);
			state.setCarType(car);
		}

		GameObject camObject = new GameObject("Main Camera");
		camObject.AddComponent<Camera>();
		camObject.AddComponent<CameraMain>();
		cam = camObject.transform;

		GameObject levelObject = new GameObject("Level");
		init = levelObject.AddComponent<GameInitScript>();
		levelObject.AddComponent<CheckPoints>();
		levelObject.AddComponent<MissionCarCrash>();
		levelObject.AddComponent<ContinuousNitro>();
		init.gameState = stateObject;
		init.cam = cam;
		init.playerPosition = new GameObject("Start").transform;
		init.playerPosition.position = new Vector3(2, 1, 0);

		crate = new GameObject("Crate").AddComponent<Rigidbody>();
		explosion = new GameObject("Barrel").AddComponent<ExplosionTrigger>();

		if (withSleeper)
		{
			GameObject bridge = new GameObject("Bridge");
			bridge.tag = "sleeper";
			sleeper = new GameObject("Plank").AddComponent<Rigidbody>();
			sleeper.transform.parent = bridge.transform;
		}
	}

	private static Transform makeCar(string name)
	{
		GameObject car = new GameObject(name);
		car.AddComponent<Rigidbody>();
		car.AddComponent<CarScript2D>();
		car.AddComponent<Light>().enabled = false;
		return car.transform;
	}

	/// <summary>
	/// The scene's load: every Awake, then every Start.
	/// </summary>
	public void start()
	{
		state.Awake();
		init.Start();
	}

	/// <summary>
	/// One frame: the host's inputs, then Update on every MonoBehaviour in the scene, the kept
	/// game state included.
	/// </summary>
	public static void frame(float deltaTime, KeyCode key)
	{
		Time.deltaTime = deltaTime;
		Input.keyDownThisFrame = key;

		foreach (UnityEngine.Object behaviour in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			System.Reflection.MethodInfo update = behaviour.GetType().GetMethod("Update");
			if (update != null) update.Invoke(behaviour, null);
		}
		Input.keyDownThisFrame = KeyCode.None;
	}
}

public class Program
{
	public static void Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.WriteLine("usage: dotnet run --project example -- <car 0 or 1> <finish seconds>... (one a level, in order)");
			return;
		}
		int car = int.Parse(args[0]);
		LevelData level = GameData.getLevels()[0];
		LevelScene scene = null;

		for (int race = 1; race < args.Length && level != null; race++)
		{
			if (race > 1) Application.LoadLevel(level.sceneName);
			scene = new LevelScene(level, car, true);
			GameStateScript state = scene.state;
			scene.start();
			Console.WriteLine("== " + level.name + ": " + state.getCar().name + " at x " + state.getCar().transform.position.x + ", countdown " + state.isInStartCountdown());

			for (int second = 0; second < 3; second++) LevelScene.frame(1, KeyCode.None);
			Console.WriteLine("after 3 s: countdown " + state.isInStartCountdown());
			LevelScene.frame(0, KeyCode.Escape);
			Console.WriteLine("Escape: paused " + state.isPaused() + ", time scale " + Time.timeScale);
			LevelScene.frame(0, KeyCode.Escape);
			Console.WriteLine("Escape: paused " + state.isPaused() + ", time scale " + Time.timeScale);

			state.checkPointEntered(1);
			state.checkPointEntered(1);
			state.checkPointEntered(0);
			Console.WriteLine("checkpoints: race position " + GameStateScript.main.playerCurrentPlace);

			float time = float.Parse(args[race], CultureInfo.InvariantCulture);
			state.addResult(time, true);
			Console.WriteLine("finish " + GameStateScript.getTimeAsString(time) + ": place " + GameStateScript.main.playerPlace + ", medal " + state.getBestMedal(level.id) + " (0 best, 3 none)");
			Console.WriteLine("best time " + state.getSavedResultAsString(level.id) + ", next level open " + state.isNextLevelOpen(level.id) + ", unlocked now " + state.didUnlockLevel());

			scene.crate.transform.position = new Vector3(9, 9, 0);
			state.resetObjects(1);
			Console.WriteLine("reset: crate back at x " + scene.crate.transform.position.x + ", countdown " + state.isInStartCountdown());
			level = GameData.getNextLevel(level.id);

			// The menu offers only the open levels.
			if (level != null && !state.isLevelOpen(level.id))
			{
				Console.WriteLine(level.name + " stays locked");
				level = null;
			}
		}

		scene.state.setInGame(false);
		LevelScene.frame(0, KeyCode.Escape);
	}
}
