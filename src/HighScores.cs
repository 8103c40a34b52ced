using UnityEngine;
using System;

/// <summary>
/// Saved results, one SavedResult a level, kept in PlayerPrefs so that GameStateScript.reset()
/// wipes them; read again on every call, so no copy outlives a reset.
/// </summary>
public class HighScores
{
	private static int TOP_AMOUNT = 5;
	
	/// <summary>
	/// The top-five entry the last result made, waiting for the player's name.
	/// </summary>
	public static CurrentHighScore currentHighScore;
	
	public static void start()
	{
		currentHighScore = new CurrentHighScore();
	}
	
	private static string key(int levelId, string field, int index)
	{
		return "HIGHSCORE" + levelId + field + index;
	}
	
	private static SavedResult load(int levelId)
	{
		SavedResult saved = new SavedResult();
		
		for (int i = 0; i < TOP_AMOUNT; i++)
		{
			saved.times[i] = PlayerPrefs.GetFloat(key(levelId,"time",i),saved.times[i]);
			saved.medals[i] = PlayerPrefs.GetInt(key(levelId,"medal",i),saved.medals[i]);
			saved.topTimes[i] = PlayerPrefs.GetFloat(key(levelId,"topTime",i),saved.topTimes[i]);
			saved.topNames[i] = PlayerPrefs.GetString(key(levelId,"topName",i),saved.topNames[i]);
			saved.topCars[i] = PlayerPrefs.GetInt(key(levelId,"topCar",i),saved.topCars[i]);
		}
		
		return saved;
	}
	
	private static void save(int levelId, SavedResult saved)
	{
		for (int i = 0; i < TOP_AMOUNT; i++)
		{
			PlayerPrefs.SetFloat(key(levelId,"time",i),saved.times[i]);
			PlayerPrefs.SetInt(key(levelId,"medal",i),saved.medals[i]);
			PlayerPrefs.SetFloat(key(levelId,"topTime",i),saved.topTimes[i]);
			PlayerPrefs.SetString(key(levelId,"topName",i),saved.topNames[i]);
			PlayerPrefs.SetInt(key(levelId,"topCar",i),saved.topCars[i]);
		}
	}
	
	/// <summary>
	/// Keeps the car's better time and medal and enters the time into the level's top five;
	/// returns true only when this result opened the next level.
	/// </summary>
	public static bool newSavedResult(int levelId, int car, float time, int medal, bool nextLevelWasOpen)
	{
		SavedResult saved = load(levelId);
		
		if (saved.times[car] <= 0 || time < saved.times[car]) saved.times[car] = time;
		if (medal < saved.medals[car]) saved.medals[car] = medal;
		
		currentHighScore = new CurrentHighScore();
		
		for (int i = 0; i < TOP_AMOUNT; i++)
		{
			if (saved.topTimes[i] <= 0 || time < saved.topTimes[i])
			{
				// Slower entries move down one slot; the last one drops out.
				for (int j = TOP_AMOUNT - 1; j > i; j--)
				{
					saved.topTimes[j] = saved.topTimes[j-1];
					saved.topNames[j] = saved.topNames[j-1];
					saved.topCars[j] = saved.topCars[j-1];
				}
				
				saved.topTimes[i] = time;
				saved.topNames[i] = "";
				saved.topCars[i] = car;
				
				currentHighScore.isPending = true;
				currentHighScore.levelId = levelId;
				currentHighScore.position = i;
				break;
			}
		}
		
		save(levelId, saved);
		
		return (!nextLevelWasOpen && medal < 3);
	}
	
	/// <summary>
	/// The fastest time of all cars, 0 when none.
	/// </summary>
	public static float getBestTime(int levelId)
	{
		float best = 0;
		
		foreach (float time in load(levelId).times)
		{
			if (time > 0 && (best <= 0 || time < best)) best = time;
		}
		
		return best;
	}
	
	/// <summary>
	/// The best medal of all cars, 3 (none) when none.
	/// </summary>
	public static int getBestMedal(int levelId)
	{
		int best = 3;
		
		foreach (int medal in load(levelId).medals)
		{
			if (medal < best) best = medal;
		}
		
		return best;
	}
	
	public static string getBestResultAsString(int levelId)
	{
		float best = getBestTime(levelId);
		
		if (best <= 0) return "-:--.--";
		
		return TimeTools.getTimeAsString(best);
	}
}
