/*
 * Per-level saved record: five times with their medals, plus a five-entry top list of times, names
 * and cars. Medals start at 3, the value isLevelOpen treats as no medal.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SavedResult
{
	public float[] times;
	public int[] medals;
	
	public float[] topTimes;
	public string[] topNames;
	public int[] topCars;
	
	
	public SavedResult()
	{
		this.times = new float[5] { 0, 0, 0, 0, 0 };
		this.medals = new int[5] { 3, 3, 3, 3, 3 };
		
		this.topTimes = new float[5] { 0, 0, 0, 0, 0 };
		this.topNames = new string[5] { "", "", "", "", "" };
		this.topCars = new int[5] { 0, 0, 0,0 ,0};
	}
}
