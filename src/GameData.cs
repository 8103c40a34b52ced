using UnityEngine;
using System; 

[Serializable]
public class GameData {
	
	public static float VERSION = 1.2f;
	
	public static string WEB_LIS_CHECK_URL = "http://mt-activation.example/mtactivation/activate";
	public static string WEB_UPDATE_URL = "http://monstertrucks.example/update.html";
	public static string WEB_VERSION_URL = "http://monstertrucks.example/version";
	public static string PRESS_RUN_CHECK_URL = "http://monstertrucks.example/press";
	public static string FULL_GAME_STORE_URL = "http://monstertrucks.example/redirects/buyfullgame.html";
	public static string OPEN_AFTER_DEMO_URL = "http://monstertrucks.example/redirects/afterdemo.html"; 
	
	public static string FULL_GAME_STORE_URL_STEAM = "steam://store/STEAM_APP_ID";
	public static string OPEN_AFTER_DEMO_URL_STEAM = "steam://store/STEAM_APP_ID";
	
	/// <summary>
	/// Only these two release values are ever compared, by getLevels, isConsumerRelease and
	/// isDemoRelease.
	/// </summary>
	public static int GAME_RELEASE_TYPE_CONSUMER = 0;
	public static int GAME_RELEASE_TYPE_DEMO = 2;
	
	public static int GAME_DISTRIBUTOR_NORRONOR = 0;
	public static int GAME_DISTRIBUTOR_STEAM = 1;
	
	/* -- SET THE CORRECT GAME TYPE RELEASE!! -- */
	
	public static int gameReleaseType = GAME_RELEASE_TYPE_DEMO;
	/// <summary>
	/// Read by openBuyGamePage and openAfterDemoPage. Any value other than the steam one falls
	/// through to the web links.
	/// </summary>
	public static int gameDistributor = GAME_DISTRIBUTOR_NORRONOR;
	
	/* SELECT LEVELS TYPES, THOSE ARE INDIVIDUAL AND PROBABLY EVERY LEVEL SHOULD BE UNIQUE! */
	public static int LEVEL_TYPE_TIMETRIAL = 0;	//  0
	public static int LEVEL_TYPE_LONGJUMP = 1;	//  1
	public static int LEVEL_TYPE_CARCRASH = 2;	//  2
	public static int LEVEL_TYPE_UNKNOWN = 999;
	
	/* DEFINE THE LEVELS, SEE EXAMPLE BELLOW, NOTE TYPE PARAMETER! */
	private static LevelData[] levels = new LevelData[]{ new LevelData(0,"DisertRally","Desert Rally",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(1,"FlyAndCrash","Fly And Crash",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(2,"BumpyWay","Bumpy Way",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(3,"Explosions","Explosions",LEVEL_TYPE_TIMETRIAL,false), 
													    new LevelData(4,"ThePits","The Pits",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(5,"GapTrack","Gap Track",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(6,"CarChase","Car Chase",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(7,"CliffHanger","Cliff Hanger",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(8,"Bungee","Bungee",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(9,"Freestyle","Freestyle",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(10,"Islands","Islands",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(11,"MountainClimb","Mountain Climb",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(12,"DuneRaceway","Dune Raceway",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(13,"Ninja","Ninjas Night Out",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(14,"OilCrisis","Oil Crisis",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(15,"UnderConstruction","Construction Yard",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(16,"PuddleSprint","Puddle Sprint",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(17,"TheLoop","The Loop",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(18,"Woods","Woods",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(19,"Ramp-o","Ramp-o",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(20,"Kangoroo","Kangaroo",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(21,"Nitro","Nitromus Oxidous",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(22,"Falling","Grey Circus",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(23,"Aerodynamics","Aerodynamics",LEVEL_TYPE_TIMETRIAL,false),
														new LevelData(24,"Dropper","Dropper",LEVEL_TYPE_TIMETRIAL,false),
													  };

	/// <summary>
	/// Demo builds use this two-entry list. Its ids restart at 0 so they match positions here, even
	/// though the entries are full-list levels 2 and 3.
	/// </summary>
	private static LevelData[] demolevels = new LevelData[]{ new LevelData(0,"BumpyWay","Bumpy Way",LEVEL_TYPE_TIMETRIAL,false), 
														new LevelData(1,"Explosions","Explosions",LEVEL_TYPE_TIMETRIAL,false), 
													  };
	
	/* DEFINE THE UNLOCK TYPES */
	
	public static int UNLOCK_TYPE_NEWCAR_1 = 0;
	public static int UNLOCK_TYPE_NEWCAR_2 = 1;
	public static int UNLOCK_TYPE_NEWCAR_3 = 2;
	
	// SCHOOLBUS = yellowmonster
	// PIGGY = piggyride
	
	/* DEFINE THE UNLOCKABLES,  SEE EXAMPLE BELLOW */
	
	public static UnlockData[] unlocks = new UnlockData[]{ new UnlockData(UNLOCK_TYPE_NEWCAR_1,"Extra Car - Schoolbus","yellowmonster"),
													       new UnlockData(UNLOCK_TYPE_NEWCAR_2,"Extra Car - Piggy","piggyride"),
														   new UnlockData(UNLOCK_TYPE_NEWCAR_3,"Extra Car - Formula Monster","devhosenauto"),
													     };

	/// <summary>
	/// Counts whichever list is active and returns the count as a double: 2 in a demo build, 25 in
	/// a full build.
	/// </summary>
	public static double getLevelAmount()
	{
		return (getLevels().Length);
	}
	
	/// <summary>
	/// Returns the shared static array itself, not a copy, so a caller that writes into it changes
	/// every later lookup.
	/// </summary>
	public static LevelData[] getLevels()
	{
		if (gameReleaseType == GAME_RELEASE_TYPE_DEMO) return demolevels;
		
		return levels;
	}
	
	public static double getUnlockAmount()
	{
		return unlocks.Length;
	}
	
	/// <summary>
	/// Treats levelId as a position in the active list. In a demo build getNextLevel(0) returns the
	/// second entry and getNextLevel(1) returns null, because 1+1 is not below the length of 2.
	/// </summary>
	public static LevelData getNextLevel(int levelId)
	{
		if ((levelId+1) >= getLevels().Length) return null;
		
		return getLevels()[levelId+1];
	}
	
	public static bool isConsumerRelease()
	{
		return gameReleaseType == GAME_RELEASE_TYPE_CONSUMER;
	}
	
	public static bool isDemoRelease()
	{
		return gameReleaseType == GAME_RELEASE_TYPE_DEMO;
	}
	
	public static bool isDistributedByNorronor()
	{
		return gameDistributor == GAME_DISTRIBUTOR_NORRONOR;
	}
	
	public static bool isDistributedBySteam()
	{
		return gameDistributor == GAME_DISTRIBUTOR_STEAM;
	}
	
	public static void openBuyGamePage()
	{
		// Leaves full screen before handing the link to the system.
		Screen.fullScreen = false; 	
		
		if (gameDistributor == GAME_DISTRIBUTOR_STEAM) Application.OpenURL(FULL_GAME_STORE_URL_STEAM);
		else Application.OpenURL(FULL_GAME_STORE_URL);
	}
	
	public static void openAfterDemoPage()
	{
		Screen.fullScreen = false; 
		
		// Same distributor choice as openBuyGamePage, applied to the after-demo links.
		if (gameDistributor == GAME_DISTRIBUTOR_STEAM) Application.OpenURL(OPEN_AFTER_DEMO_URL_STEAM);
		else Application.OpenURL(OPEN_AFTER_DEMO_URL); 
	}
}
