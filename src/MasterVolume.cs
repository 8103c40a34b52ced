using UnityEngine;

public class MasterVolume
{
	/// <summary>
	/// Applies the saved master volume, full when none is saved, to every listener.
	/// </summary>
	public static void updateListeners()
	{
		AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume", 1);
	}
}
