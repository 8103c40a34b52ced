/*
 * Holds the spawned car's transform, which level start sets.
 */
using UnityEngine;

[System.Serializable]
public class ContinuousNitro : MonoBehaviour
{
	public Transform worldPlayer;
}
