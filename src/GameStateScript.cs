/*
 * Holds race state for a level. That covers the chosen car and level, the pause, countdown and
 * result flags, lap and timing values, checkpoint-based placing, and a snapshot of physics bodies
 * used for restarts. The first instance to wake is stored in the static main and kept across scene
 * loads. Almost every member reads and writes through main, so calls made on a later copy act on
 * that first instance. Race results become medals and are saved through HighScores, and unlock
 * flags are kept in PlayerPrefs.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Result
{
	public float time = 0;
}

[System.Serializable]
public class GameStateScript : MonoBehaviour
{
	public static GameStateScript main = null;
	
	private bool unlockedLevel = false;
	
	private bool inGame = true;
	private bool inResultScreen = false;
	private bool inStartCountdown = false;
	/// <summary>
	/// Guarded in setPaused so a second pause cannot overwrite the saved time scale with 0.
	/// </summary>
	private bool paused = false;
	
	private float timeScale = 0;
	public float fixedDeltaTime = 0;
	
	public int selectedCar = 0;
	public Transform[] carPrototypes;

	public LevelData selectedLevel;
	
	private CarScript2D car = null;
	public float currentTime = 0;
	public float bestTime = -1;
	public int lapAmount = 0;
	
	public float[] medalTimes;
	
	public void setCar(CarScript2D to)
	{
		main.car = to;
	}
	
	public CarScript2D getCar()
	{
		return main.car;
	}
	
	public void setInGame(bool to)
	{
		main.inGame = to;
	}
	
	public bool isInGame()
	{
		return main.inGame;
	}
	
	public void setInResultScreen(bool to)
	{
		main.inResultScreen = to;
	}
	
	public bool isInResultScreen()
	{
		return main.inResultScreen;
	}
	
	public void setInStartCountdown(bool to)
	{
		main.inStartCountdown = to;
	}
	
	public bool isInStartCountdown()
	{
		return main.inStartCountdown;
	}
	
	public void setPaused(bool to)
	{
		if (main.paused == to) return;
		
		if (to)
		{
			main.timeScale = Time.timeScale;
			
			Time.timeScale = 0;
		}
		else 
			Time.timeScale = main.timeScale;
		
		main.paused = to;
	}
	
	public bool isPaused()
	{
		return main.paused;
	}
	
	/// <summary>
	/// Sets the size of results and places, and with them how many finishers and checkpoint
	/// counters one race can hold.
	/// </summary>
	public static int MAX_RESULTS = 4;
	
	private int resetedAmount = 0;
	private GameObject[] resetedObjects;
	private Vector3[] resetedPositions;
	private Quaternion[] resetedRotations;
	private bool[] resetedSleeps;
	public float waterLevel = 0;
	
	public Result[] results;
	public int[] places;
	
	public int resultAmount = 0;
	
	public int playerPlace = 0;
	
	public int playerCurrentPlace = 0;
	public float playerJumpResult = 0;
	public int playerCrashedCars = 0;
	public float playerRotation = 0;
	
	public bool showMedalLimits = true;
	
	public AnnouncerAudioHandler announcer;

	/// <summary>
	/// Stores the time in the next free result slot and returns the new count. For the player car
	/// the place starts at 1 and goes up once for each medal limit the time misses, with both
	/// values truncated to hundredths. For example, a time of 45.3 against limits 40, 50 and 60
	/// gives 4530 &gt; 4000, then 4530 &lt;= 5000, so the result is place 2. Place 4 means no medal
	/// and is saved as medal index 3.
	/// </summary>
	public int addResult(float time, bool isPlayerCar)
	{
		main.results[main.resultAmount].time = time;
		main.resultAmount++;
		
		if (isPlayerCar)
		{
			main.playerPlace = 1;
			for (int i = 0; i < 3; i++)
			{
				int compTime = (int) (time * 100);
				int medalTime = (int) (medalTimes [i] * 100);
				if (compTime <= medalTime)
				{
					break;
				}
				main.playerPlace++;
			}
			
			
			if (main.playerPlace == 1) announcer.playSound(announcer.missionRecordSound);
			else if (main.playerPlace < 4)  announcer.playSound(announcer.missionSuccessSound);
			else announcer.playSound(announcer.missionFailSound);
			
			main.unlockedLevel = HighScores.newSavedResult(main.selectedLevel.id,
										 main.selectedCar,
										 time,
										 main.playerPlace - 1,
										 isNextLevelOpen(main.selectedLevel.id));
			
			// A stored bestTime of 0 or below means no time yet, so any finish replaces it.
			if (time < main.bestTime || main.bestTime <= 0)
			{
				main.bestTime = time;
			}
			
		}
		
		return main.resultAmount;
	}
	
	public static string getTimeAsString(float totalTime)
	{
		return TimeTools.getTimeAsString(totalTime);
	}
	
	/// <summary>
	/// places counts the checkpoints passed by each car, with the player at index 0. The player's
	/// place is 1 plus the number of cars strictly ahead. For example, counts 3, 4, 2, 3 give place
	/// 2, because ties do not push the player back.
	/// </summary>
	public void checkPointEntered(int playerId)
	{
		main.places[playerId]++;
		
		int playerPoint = main.places[0];
		main.playerCurrentPlace = 1;
		
		for (int i = 1; i < MAX_RESULTS; i++)
		{
			if (main.places[i] > playerPoint) main.playerCurrentPlace++;
		}
	}
	
	public void resetSleeper(Rigidbody body)
	{
		for (int i = 0; i < resetedObjects.Length; i++)
		{
			Rigidbody rb = resetedObjects[i].rigidbody;
			
			if (rb == body)
			{
				resetedSleeps[i] = true;
				break;
			}
		}
	}
	
	/// <summary>
	/// Clears the snapshot count. addResetedObject then fills the arrays in order and may be called
	/// at most amount times.
	/// </summary>
	public void resetAllocate(int amount)
	{
		resetedPositions = new Vector3[amount];
		resetedRotations = new Quaternion[amount];
		resetedObjects = new GameObject[amount];
		resetedSleeps = new bool[amount];
		resetedAmount = 0;
	}
	
	public void addResetedObject(GameObject obj)
	{
		Transform tx = obj.transform;
		
		resetedObjects[resetedAmount] = obj;
		resetedPositions[resetedAmount] = tx.position;
		resetedRotations[resetedAmount] = tx.rotation;
		resetedAmount++;
	}
	
	/// <summary>
	/// Takes a fresh snapshot of the same objects' current poses and clears every sleep flag.
	/// </summary>
	public void resetInit()
	{
		int length = resetedObjects.Length;
		resetedPositions = new Vector3[length];
		resetedRotations = new Quaternion[length];
		resetedSleeps = new bool[length];
		
		for(int i = 0; i < length; i++)
		{
			Transform tx = resetedObjects[i].transform;
			resetedPositions[i] = tx.position;
			resetedRotations[i] = tx.rotation;
		}
	}
	
	/// <summary>
	/// Puts every recorded body back to its snapshot pose. Velocities are cleared only on
	/// non-kinematic bodies, and each body is put to sleep or woken according to its flag. All
	/// explosion triggers are re-armed. When isFirst is 1, the 3-2-1 countdown starts.
	/// </summary>
	public void resetObjects(int isFirst)
	{
		int length = resetedObjects.Length;
	
		for(int i = 0; i < length; i++)
		{
			Transform tx = resetedObjects[i].transform;
			tx.position = resetedPositions[i];
			tx.rotation = resetedRotations[i];
			
			Rigidbody rb = resetedObjects[i].rigidbody;
			
			if (rb != null)
			{
				if (!rb.isKinematic)
				{
					rb.velocity = new Vector3(0,0,0);
					rb.angularVelocity = new Vector3(0,0,0);
				}
				
				if (resetedSleeps[i]) rb.Sleep();
				else rb.WakeUp();
			}
		}
		
		UnityEngine.Object[] explosions = FindObjectsOfType(typeof(ExplosionTrigger));
		
		foreach(ExplosionTrigger explosion in explosions) explosion.isTriggered = false;
		
		if (isFirst == 1) {
			InGameUIScript uistate = (InGameUIScript) GetComponent("InGameUIScript");
			uistate.start321Go();
		}
	}
	
	/// <summary>
	/// Only the first instance allocates the arrays and starts HighScores. Every instance,
	/// including later ones, still clears the placing counters and copies its own lapAmount and
	/// level best time into main.
	/// </summary>
	public void Awake()
	{
		if (main == null)
		{
			DontDestroyOnLoad(this);
			main = this;
			
			places = new int[MAX_RESULTS];
			results = new Result[MAX_RESULTS];
			
			for(int i = 0; i < MAX_RESULTS; i++ )
			{
				results[i] = new Result();
			}
			
			HighScores.start();
		}
		
		for (int i = 0; i < MAX_RESULTS; i++ )
		{
			main.places[i] = 0;
		}
		
		main.resultAmount = 0;
		
		main.lapAmount = lapAmount;
		
		main.bestTime = HighScores.getBestTime(main.selectedLevel.id);
		
		if (!showMedalLimits) setInGame(false);
		else
		{
			InGameUIScript uistate = (InGameUIScript) GetComponent("InGameUIScript");
			uistate.start321Go();
		}
		
		MasterVolume.updateListeners();
	}

	public void setCarType(System.Object type)
	{
		main.selectedCar = System.Convert.ToInt32(type);
	}
	
	public void setSelectedLevel(LevelData to)
	{
		main.selectedLevel = to;
	}
	
	public void setDefault()
	{
		main.selectedCar = 0;
	}
	
	public int getCarType()
	{
		return main.selectedCar;	
	}
	
	/// <summary>
	/// A level opens once the level before it holds a medal below 3, which is any real medal. Level
	/// 0 is always open.
	/// </summary>
	public bool isLevelOpen(int levelId)
	{
		if (levelId == 0) return true;
		
		return ((getBestMedal(levelId-1))< 3);
	}
	
	public bool isNextLevelOpen(int levelId)
	{
		// The last level of the active list always reports its next level as open.
		if ((levelId + 1) >= GameData.getLevels().Length) return true;
		
		return ((getBestMedal(levelId))< 3);
	}
	
	public bool didUnlockLevel()
	{
		return main.unlockedLevel;
	}
	
	public string getSavedResultAsString(int levelId)
	{
		return HighScores.getBestResultAsString(levelId);
	}
	
	public float getBestResult(int level)
	{
		return HighScores.getBestTime(level);
	}
	
	public int getBestMedal(int level)
	{
		return HighScores.getBestMedal(level);
	}
	
	/// <summary>
	/// Deletes every PlayerPrefs key, which includes the unlock flags, and then resets the car
	/// selection.
	/// </summary>
	public void reset()
	{
		PlayerPrefs.DeleteAll();
		setDefault();
	}
	
	public bool hasUnlock(UnlockData u)
	{
		// Each unlock is stored under "UNLOCK" followed by its type number, such as "UNLOCK1",
		// with 1 meaning owned.
		return (PlayerPrefs.GetInt("UNLOCK"+u.type,0) == 1);
	}
	
	public void setUnlock(UnlockData u)
	{
		PlayerPrefs.SetInt("UNLOCK" + u.type,1);
	}
	
	public void clearUnlock(UnlockData u)
	{
		PlayerPrefs.SetInt("UNLOCK" + u.type,0);
	}
	
	public UnityScript.Lang.Array getAllUsersUnlocks()
	{
		UnityScript.Lang.Array returns = new UnityScript.Lang.Array();
		
		for (int i = 0; i < GameData.unlocks.Length; i++)
		{
			if (hasUnlock(GameData.unlocks[i])) returns.Push(GameData.unlocks[i]);
		}
		
		return returns;
	}
	
	/// <summary>
	/// Only main handles input. Escape loads the menu scene when the player is out of a race, and
	/// toggles pause during a race unless the result screen is showing.
	/// </summary>
	public void Update()
	{
		if (this != main) return;
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!isInGame()) Application.LoadLevel("MenuBgScene3D");
			else if (!isInResultScreen())setPaused(!isPaused());
		}
	}
}
