using System;

/// <summary>
/// One entry of the level lists in GameData; id is the level's index in its list.
/// </summary>
[System.Serializable]
public class LevelData
{
	public int id = 0;
	public string sceneName = "";
	public string name = "";
	public int type = 0;
	public bool isBonus = false;
	
	public LevelData(int id, string sceneName, string name, int type, bool isBonus)
	{
		this.id = id;
		this.sceneName = sceneName;
		this.name = name;
		this.type = type;
		this.isBonus = isBonus;
	}
}
