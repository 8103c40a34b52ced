using System;

public class TimeTools
{
	/// <summary>
	/// Minutes, two-digit seconds and two-digit hundredths, e.g. 61.239 gives "1:01.23"; hundredths
	/// are cut, as GameStateScript.addResult compares them.
	/// </summary>
	public static string getTimeAsString(float totalTime)
	{
		int hundredths = (int) (totalTime * 100);
		
		return String.Format("{0}:{1:00}.{2:00}", hundredths / 6000, (hundredths / 100) % 60, hundredths % 100);
	}
}
