/*
 * Sets up a level scene once it loads. It hides the cursor and snapshots every rigidbody into the
 * GameStateScript found on gameState. Bodies under the object tagged "sleeper" are then marked to
 * sleep. The chosen car prototype is spawned at playerPosition and handed to the camera,
 * checkpoint, mission and nitro scripts, and finally the state is switched to in-game. The
 * snapshot has to exist before the sleepers are marked, because resetSleeper searches the recorded
 * objects.
 */
using UnityEngine;

[System.Serializable]
public class GameInitScript : MonoBehaviour
{
	public Transform cam;
	public Transform playerPosition;
	public bool isCarLightsOn = true;

	public Transform player;

	public GameObject gameState; 
	
	/// <summary>
	/// GetComponentsInChildren also returns the root's own Transform, so the root body is put to
	/// sleep too. Each body is flagged so later resets send it back to sleep.
	/// </summary>
	public void putChildsToSleep(GameObject root, GameStateScript state)
	{
		Component[] components = root.GetComponentsInChildren(typeof(Transform));
		
		foreach(Component child in components)
		{
			if (child.rigidbody != null)
			{
				child.rigidbody.Sleep();
				state.resetSleeper(child.rigidbody);
			}
		}
	}
	
	/// <summary>
	/// Runs two passes over all GameObjects. The first counts the rigidbodies so resetAllocate can
	/// size its arrays exactly. The second records each body's object, position and rotation.
	/// </summary>
	public void resetInitAllRigidBodies(GameStateScript state)
	{
		Object[] objs = FindObjectsOfType(typeof(GameObject));
		int bodyAmount = 0;
		Rigidbody rb = null;
		
		foreach(GameObject obj in objs)
		{
			rb = (Rigidbody)obj.GetComponent(typeof(Rigidbody));
			
			if (rb != null) bodyAmount = bodyAmount + 1;
		}
		
		state.resetAllocate(bodyAmount);
		
		foreach(GameObject obj in objs)
		{
			rb = (Rigidbody)obj.GetComponent(typeof(Rigidbody));
			
			if (rb != null)
			{
					state.addResetedObject(obj);
			}
		}
	
	}
	
	public void Start()
	{
		MouseTools.hideCursor();
		
		GameStateScript currentState = (GameStateScript) gameState.GetComponent("GameStateScript");
		
		resetInitAllRigidBodies(currentState);
		
		GameObject sleeper_root;
		
		// GameObject.FindWithTag throws when the tag is not defined in the project. The empty
		// catch lets scenes without a "sleeper" tag load normally.
		try
		{
			sleeper_root = GameObject.FindWithTag("sleeper"); 
			
			if (sleeper_root != null)
			{
				putChildsToSleep(sleeper_root,currentState);
			}
		}catch(System.Exception)
		{}
		
		int currentCarType = currentState.getCarType();
		
		// The selected car index goes straight into carPrototypes, so it must lie within that
		// array.
		player = Instantiate(currentState.carPrototypes[currentCarType],playerPosition.position,Quaternion.identity) as Transform;
	
		currentState.setCar((CarScript2D) player.GetComponent(typeof(CarScript2D)));
		player.name = "TheCar";
		
		CameraMain maincam = (CameraMain) cam.GetComponent("CameraMain");
		
		maincam.body = (Rigidbody) player.GetComponent("Rigidbody");
		
		
		CheckPoints checkpoints = (CheckPoints) GetComponent("CheckPoints");
		if (checkpoints != null)
		{
			checkpoints.worldCamera = cam;
			checkpoints.worldPlayer = player;
		}
		
		MissionCarCrash mcc = (MissionCarCrash) GetComponent("MissionCarCrash");
		if (mcc != null)
		{
			mcc.worldPlayer = player;
			mcc.worldCamera = cam;
		}
		
		ContinuousNitro cn = (ContinuousNitro) GetComponent("ContinuousNitro");
		if (cn != null)
		{
			cn.worldPlayer = player;
		}
		
		
		
		CarScript2D main = (CarScript2D) player.GetComponent("CarScript2D");
		
		// These CarScript2D fields are static, so every car instance shares the same game state
		// object and checkpoint script.
		CarScript2D.gameState = gameState;
		main.playerId = 0;
		
		main.enableLights(isCarLightsOn);
		CarScript2D.checkPoints = checkpoints;
		
		main.waterLevel = currentState.waterLevel; 
		
		PraiseScript ps = (PraiseScript) currentState.GetComponent("PraiseScript");
		
		if (ps != null) ps.cam = (Camera) cam.GetComponent(typeof(Camera));
		
		currentState.setInGame(true);
		
	}
	

}
