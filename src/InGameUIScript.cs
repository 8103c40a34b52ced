using UnityEngine;

[System.Serializable]
public class InGameUIScript : MonoBehaviour
{
	/// <summary>
	/// Seconds left of this scene's 3-2-1-Go; only the instance that started it counts it down.
	/// </summary>
	private float countdownLeft = 0;
	
	public void start321Go()
	{
		GameStateScript state = (GameStateScript) GetComponent("GameStateScript");
		state.setInStartCountdown(true);
		countdownLeft = 3;
	}
	
	public void Update()
	{
		if (countdownLeft <= 0) return;
		
		countdownLeft = countdownLeft - Time.deltaTime;
		
		if (countdownLeft <= 0)
		{
			GameStateScript state = (GameStateScript) GetComponent("GameStateScript");
			state.setInStartCountdown(false);
		}
	}
}
