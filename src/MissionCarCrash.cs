/*
 * Holds the spawned car's and the camera's transforms, set at level start.
 */
using UnityEngine;

[System.Serializable]
public class MissionCarCrash : MonoBehaviour
{
	public Transform worldPlayer;
	public Transform worldCamera;
}
