/*
 * Hides the mouse cursor by switching Screen.showCursor off.
 */
using UnityEngine;

public class MouseTools
{
	public static void hideCursor()
	{
		Screen.showCursor = false;
	}
}
