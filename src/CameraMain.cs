using UnityEngine;

[System.Serializable]
public class CameraMain : MonoBehaviour
{
	// The body the camera follows; GameInitScript sets the spawned car.
	public Rigidbody body;
}
