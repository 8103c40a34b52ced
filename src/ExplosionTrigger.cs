using UnityEngine;

[System.Serializable]
public class ExplosionTrigger : MonoBehaviour
{
	// Cleared by GameStateScript.resetObjects so the explosion can go off again.
	public bool isTriggered = false;
}
