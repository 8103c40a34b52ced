using UnityEngine;

[System.Serializable]
public class CarScript2D : MonoBehaviour
{
	public static GameObject gameState;
	public static CheckPoints checkPoints;
	
	public int playerId = 0;
	public float waterLevel = 0;
	
	/// <summary>
	/// Switches every Light under the car on or off.
	/// </summary>
	public void enableLights(bool to)
	{
		foreach(Light light in gameObject.GetComponentsInChildren(typeof(Light)))
		{
			light.enabled = to;
		}
	}
}
