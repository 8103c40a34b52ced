using System;

/// <summary>
/// One unlockable of GameData; type is also its PlayerPrefs key suffix.
/// </summary>
[System.Serializable]
public class UnlockData
{
	public int type = 0;
	public string name = "";
	public string code = "";
	
	public UnlockData(int type, string name, string code)
	{
		this.type = type;
		this.name = name;
		this.code = code;
	}
}
