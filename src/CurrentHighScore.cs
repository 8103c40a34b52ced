/*
 * Serializable record of a pending high score: its level id and position.
 */
using System;

[System.Serializable]
public class CurrentHighScore
{
	public bool isPending = false;
	public int levelId = 0;
	public int position = 0;
}
