/*
 * Holds the main camera's Camera component, which level start sets.
 */
using UnityEngine;

[System.Serializable]
public class PraiseScript : MonoBehaviour
{
	public Camera cam;
}
