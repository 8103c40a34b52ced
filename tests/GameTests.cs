/*
 * Drives the game's scripts through LevelScene and the stub engine, and checks each job by what it
 * leaves behind: component wiring, Time.timeScale, Application.loadedLevelName, the
 * PlayerPrefs-backed results and the console lines the stubs print. The scene list, prefs, kept
 * GameStateScript, time scale and screen flags are all static, so the constructor clears them
 * before each test. Most tests build a level with startLevel and then step it with
 * LevelScene.frame, which sets deltaTime and the key pressed for one round of Update calls. Sounds
 * and opened pages are checked through printed, which captures the stubs' console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs through its own scripts, in a level scene built as the example builds it. One
/// class, so the tests run one at a time; each begins with an empty scene, no kept game state and
/// no prefs.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// LoadLevel leaves objects marked kept on load, so the kept state's object is destroyed
		// first and the static reference cleared; otherwise the next scene would find the previous
		// test's state.
		if (GameStateScript.main != null) UnityEngine.Object.Destroy(GameStateScript.main);
		GameStateScript.main = null;
		Application.LoadLevel("Empty");
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Screen.fullScreen = true;
		Screen.showCursor = true;
		GameData.gameDistributor = GameData.GAME_DISTRIBUTOR_NORRONOR;
	}

	private static LevelScene startLevel(bool withSleeper)
	{
		// Car 1 is the second prototype; tests that need a step between Awake and Start call them
		// one by one instead.
		LevelScene scene = new LevelScene(GameData.getLevels()[0], 1, withSleeper);
		scene.start();
		return scene;
	}

	private static string printed(Action action)
	{
		// Console.Out is swapped for a StringWriter and restored in finally, so a throwing action
		// cannot leave later output captured.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void LevelStartKeepsTheStateSleepsTheSleepersAndSpawnsTheWiredCar()
	{
		HighScores.start();
		// Car 1 keeps 65.5 with medal 1 and car 0 keeps 70 with medal 2, so the faster one, 65.5,
		// is the level's best time.
		HighScores.newSavedResult(0, 1, 65.5f, 1, false);
		HighScores.newSavedResult(0, 0, 70, 2, true);
		LevelScene scene = new LevelScene(GameData.getLevels()[0], 1, true);
		GameStateScript state = scene.state;
		state.Awake();
		// Start must set in-game again, as checked at the end.
		state.setInGame(false);
		scene.init.Start();

		Assert.Same(state, GameStateScript.main);
		Assert.Equal(GameStateScript.MAX_RESULTS, state.results.Length);
		Assert.Equal(65.5f, state.bestTime);
		// The plank is a child of the object tagged "sleeper" and is put to sleep; the untagged
		// crate is not.
		Assert.True(scene.sleeper.IsSleeping());
		Assert.False(scene.crate.IsSleeping());

		CarScript2D car = state.getCar();
		Assert.Equal("TheCar", car.name);
		Assert.Equal(new Vector3(2, 1, 0), car.transform.position);
		// The car is an Instantiate copy of prototype 1, not the prototype itself.
		Assert.NotSame(state.carPrototypes[1], car.transform);
		// makeCar switched the prototype's light off, so an enabled light shows the start switched
		// the copy's lights on.
		Assert.True(((Light) car.GetComponent(typeof(Light))).enabled);
		Assert.Same(state.gameObject, CarScript2D.gameState);
		Assert.Same(car.rigidbody, ((CameraMain) scene.cam.GetComponent("CameraMain")).body);
		CheckPoints checkPoints = (CheckPoints) scene.init.GetComponent("CheckPoints");
		Assert.Same(checkPoints, CarScript2D.checkPoints);
		Assert.Same(car.transform, checkPoints.worldPlayer);
		Assert.Same(scene.cam, checkPoints.worldCamera);
		MissionCarCrash carCrash = (MissionCarCrash) scene.init.GetComponent("MissionCarCrash");
		Assert.Same(car.transform, carCrash.worldPlayer);
		Assert.Same(scene.cam, carCrash.worldCamera);
		Assert.Same(car.transform, ((ContinuousNitro) scene.init.GetComponent("ContinuousNitro")).worldPlayer);
		Assert.Same(scene.cam.GetComponent(typeof(Camera)), ((PraiseScript) state.GetComponent("PraiseScript")).cam);
		Assert.False(Screen.showCursor);
		Assert.True(state.isInGame());
	}

	[Fact]
	public void LevelWithoutSleeperStartsAllTheSame()
	{
		LevelScene scene = startLevel(false);

		Assert.Equal("TheCar", scene.state.getCar().name);
	}

	[Fact]
	public void CountdownEndsAfterThreeSeconds()
	{
		LevelScene scene = startLevel(true);
		Assert.True(scene.state.isInStartCountdown());

		// 3 - 2.9 leaves 0.1 s, still counting; the next 0.2 s takes it below zero and ends the
		// countdown.
		LevelScene.frame(2.9f, KeyCode.None);
		Assert.True(scene.state.isInStartCountdown());
		LevelScene.frame(0.2f, KeyCode.None);
		Assert.False(scene.state.isInStartCountdown());
	}

	[Fact]
	public void EscapePausesResumesAndOutOfGameLoadsTheMenu()
	{
		LevelScene scene = startLevel(true);
		// A scale other than 1 shows that resuming brings back the scale from before the pause,
		// not a fixed 1.
		Time.timeScale = 0.5f;

		LevelScene.frame(0, KeyCode.Escape);
		Assert.True(scene.state.isPaused());
		Assert.Equal(0, Time.timeScale);
		LevelScene.frame(0, KeyCode.Escape);
		Assert.False(scene.state.isPaused());
		Assert.Equal(0.5f, Time.timeScale);

		scene.state.setInGame(false);
		// Out of game, the same key loads the menu scene instead of pausing.
		LevelScene.frame(0, KeyCode.Escape);
		Assert.Equal("MenuBgScene3D", Application.loadedLevelName);
	}

	[Fact]
	public void SecondPauseKeepsTheSavedScaleAndTheResultScreenIgnoresEscape()
	{
		GameStateScript state = startLevel(true).state;

		state.setPaused(true);
		// A second pause must not save the paused scale of 0 over the kept one, or resuming would
		// leave the game stopped.
		state.setPaused(true);
		state.setPaused(false);
		Assert.Equal(1, Time.timeScale);

		state.setInResultScreen(true);
		LevelScene.frame(0, KeyCode.Escape);
		Assert.False(state.isPaused());
		// "Empty" is still the name the constructor loaded, so no scene was loaded.
		Assert.Equal("Empty", Application.loadedLevelName);
	}

	[Fact]
	public void CheckPointsRankThePlayerAmongTheFour()
	{
		GameStateScript state = startLevel(true).state;

		state.checkPointEntered(2);
		state.checkPointEntered(2);
		state.checkPointEntered(1);
		state.checkPointEntered(0);
		Assert.Equal(2, state.playerCurrentPlace);
	}

	[Fact]
	public void FinishGivesPlaceAndMedalPlaysTheClipSavesAndOpensTheNextLevel()
	{
		GameStateScript state = startLevel(true).state;
		Assert.False(state.isLevelOpen(1));

		// 61.239 is under the first medal time 61.24, so place 1, medal 0 and the "record" clip,
		// which the stub prints as "[sound] record".
		Assert.Contains("record", printed(() => state.addResult(61.239f, true)));
		Assert.Equal(1, state.playerPlace);
		Assert.Equal(0, state.getBestMedal(0));
		Assert.True(state.didUnlockLevel());
		Assert.True(state.isLevelOpen(1));
		// The kept best time is the raw float; only its text is cut to hundredths.
		Assert.Equal(61.239f, state.bestTime);
		Assert.Equal("1:01.23", state.getSavedResultAsString(0));
	}

	[Fact]
	public void MedalLimitsCompareWholeHundredthsAndPlaceFourIsNoMedal()
	{
		GameStateScript state = startLevel(true).state;

		// 80.01 is over the last medal time 80, so place 4, no medal (3) and the "fail" clip;
		// nothing opens.
		Assert.Contains("fail", printed(() => state.addResult(80.01f, true)));
		Assert.Equal(4, state.playerPlace);
		Assert.Equal(3, state.getBestMedal(0));
		Assert.False(state.didUnlockLevel());
		Assert.False(state.isNextLevelOpen(0));
		Assert.True(state.isNextLevelOpen(1));

		// 61.25 is over 61.24 but under 70, so place 2 and medal 1; the next level was still
		// closed, so this result opens it.
		Assert.Contains("success", printed(() => state.addResult(61.25f, true)));
		Assert.Equal(2, state.playerPlace);
		Assert.True(state.didUnlockLevel());
	}

	[Fact]
	public void LaterResultsKeepTheBestAndTheTopFiveFastestFirst()
	{
		GameStateScript state = startLevel(true).state;

		// 65 gives medal 1 and takes top slot 0; the next level was closed, so it unlocks.
		state.addResult(65, true);
		Assert.True(state.didUnlockLevel());
		// 75 gives medal 2 and slot 1; the level is already open, so nothing unlocks, and the kept
		// best stays 65 with medal 1.
		state.addResult(75, true);
		Assert.False(state.didUnlockLevel());
		Assert.Equal(65, state.getBestResult(0));
		Assert.Equal(1, state.getBestMedal(0));
		Assert.Equal(1, HighScores.currentHighScore.position);

		// 60 beats every entry and takes slot 0; 90 lands after 60, 65 and 75 in slot 3.
		state.addResult(60, true);
		Assert.Equal(0, HighScores.currentHighScore.position);
		state.addResult(90, true);
		Assert.Equal(3, HighScores.currentHighScore.position);

		// A new race: four result slots a race.
		state.resultAmount = 0;
		// 95 fills slot 4, the last of five; 99 is slower than all five, so no slot is taken and
		// the fresh entry stays not pending.
		state.addResult(95, true);
		Assert.Equal(4, HighScores.currentHighScore.position);
		state.addResult(99, true);
		Assert.False(HighScores.currentHighScore.isPending);
	}

	[Fact]
	public void ResetObjectsRestoresBodiesSleepersExplosionsAndTheCountdown()
	{
		LevelScene scene = startLevel(true);
		LevelScene.frame(3, KeyCode.None);
		scene.crate.transform.position = new Vector3(4, 5, 0);
		scene.crate.velocity = new Vector3(1, 0, 0);
		scene.crate.angularVelocity = new Vector3(0, 0, 1);
		scene.sleeper.WakeUp();
		scene.explosion.isTriggered = true;

		// With 1, the crate goes back to where it was at the start with both velocities zeroed,
		// the plank sleeps again, the barrel is cleared and the countdown starts over.
		scene.state.resetObjects(1);
		Assert.Equal(new Vector3(0, 0, 0), scene.crate.transform.position);
		Assert.Equal(new Vector3(0, 0, 0), scene.crate.velocity);
		Assert.Equal(new Vector3(0, 0, 0), scene.crate.angularVelocity);
		Assert.True(scene.sleeper.IsSleeping());
		Assert.False(scene.explosion.isTriggered);
		Assert.True(scene.state.isInStartCountdown());
	}

	[Fact]
	public void ResetInitTakesTheNewPlacesAndClearsTheSleepMarks()
	{
		LevelScene scene = startLevel(true);
		LevelScene.frame(3, KeyCode.None);
		scene.crate.transform.position = new Vector3(4, 5, 0);
		// The crate's place is taken here, so the later move to (8, 8, 0) is undone to (4, 5, 0).
		scene.state.resetInit();
		scene.crate.transform.position = new Vector3(8, 8, 0);
		scene.crate.isKinematic = true;
		scene.crate.velocity = new Vector3(1, 0, 0);

		// With 0, the velocity is left as set, the plank stays awake and no countdown starts.
		scene.state.resetObjects(0);
		Assert.Equal(new Vector3(4, 5, 0), scene.crate.transform.position);
		Assert.Equal(new Vector3(1, 0, 0), scene.crate.velocity);
		Assert.False(scene.sleeper.IsSleeping());
		Assert.False(scene.state.isInStartCountdown());
	}

	[Fact]
	public void UnlocksAreSavedListedAndClearedAndResetWipesScoresAndUnlocks()
	{
		GameStateScript state = startLevel(true).state;
		UnlockData piggy = GameData.unlocks[1];
		UnlockData formula = GameData.unlocks[2];

		state.setUnlock(piggy);
		state.setUnlock(formula);
		state.clearUnlock(formula);
		Assert.True(state.hasUnlock(piggy));
		Assert.False(state.hasUnlock(formula));
		// Only piggy remains listed after formula is set and then cleared.
		Assert.Equal(new object[] { piggy }, state.getAllUsersUnlocks());

		state.addResult(61, true);
		// reset wipes the prefs, so the unlock, the saved medal, the best time and the car type
		// all fall back to their defaults.
		state.reset();
		Assert.False(state.hasUnlock(piggy));
		Assert.Equal(3, state.getBestMedal(0));
		Assert.Equal(0, state.getBestResult(0));
		Assert.Equal(0, state.getCarType());
	}

	[Fact]
	public void DemoListsItsLevelsAndStorePagesLeaveFullScreen()
	{
		Assert.True(GameData.isDemoRelease());
		Assert.Equal(2, GameData.getLevelAmount());
		Assert.Equal("BumpyWay", GameData.getLevels()[0].sceneName);
		Assert.Equal("Explosions", GameData.getNextLevel(0).sceneName);
		Assert.Null(GameData.getNextLevel(1));

		// The store URL reaches the stub's OpenURL, which prints it, and full screen is left.
		Assert.Contains(GameData.FULL_GAME_STORE_URL, printed(GameData.openBuyGamePage));
		Assert.False(Screen.fullScreen);
		// Full screen is set again, so the second page has to leave it itself.
		Screen.fullScreen = true;
		Assert.Contains(GameData.OPEN_AFTER_DEMO_URL, printed(GameData.openAfterDemoPage));
		Assert.False(Screen.fullScreen);

		// The Steam distributor picks the Steam store URL.
		GameData.gameDistributor = GameData.GAME_DISTRIBUTOR_STEAM;
		Assert.Contains(GameData.FULL_GAME_STORE_URL_STEAM, printed(GameData.openBuyGamePage));
	}

	[Fact]
	public void TimeAsTextCutsToHundredths()
	{
		// 61.239 gives 6123 hundredths: 1 minute, 1 second and 23 hundredths.
		Assert.Equal("1:01.23", GameStateScript.getTimeAsString(61.239f));
	}

	[Fact]
	public void RegistryValueFallsBackToTheDefaultWithoutAWindowsRegistry()
	{
		Assert.Equal("fallback", WinRegistryManagerCSharp.getUserRegistryValue("Software/Game/Key", "fallback"));
	}
}
