/*
 * Holds the spawned car's and camera's transforms, set at level start.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoints : MonoBehaviour
{
	public Transform worldCamera;
	public Transform worldPlayer;
}
