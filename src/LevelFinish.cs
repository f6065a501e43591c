/**
* This script provides event for game completed or level completed depending of what script need this event
*/
using UnityEngine;
using System.Collections;

/// <summary>
/// Completes parking when all parkingDifficulty "Check" points are inside the trigger, they are
/// still there 3 s later, and every checkpoint was passed.
/// </summary>
public class LevelFinish : MonoBehaviour
{
	
	public delegate void ParkingCompletedEvent();
	public static event ParkingCompletedEvent OnParkingCompleted;
	
	private int vehiclePointsCounter = 0;
	private int levelCheckpointsCounter = 0;
	public int parkingDifficulty = 6;
	
	void OnEnable(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter += LevelCheckpointTriggerEnter;
		GameController.OnResetLevel += LevelReset;
	}
	
	void OnDisable(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter -= LevelCheckpointTriggerEnter;
				GameController.OnResetLevel -= LevelReset;
	}
	
	void LevelCheckpointTriggerEnter(GameObject levelCheckpoint){
		levelCheckpointsCounter++;
	}
	
	/// <summary>
	/// Both the vehicle point count and the checkpoint count start again.
	/// </summary>
	void LevelReset(){
		vehiclePointsCounter = 0;
		levelCheckpointsCounter = 0;
		
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Check"){
			vehiclePointsCounter++;
			// Fires on reaching the exact count. Leaving and re-entering starts the delayed check
			// again.
			if(parkingDifficulty == vehiclePointsCounter){
				StopCoroutine("ParkingDelay");
				StartCoroutine("ParkingDelay", 3f);
			}
		}
	}
	
	void OnTriggerExit (Collider col)
	{
		if(col.gameObject.tag == "Check"){
			vehiclePointsCounter--;
		}
	}
	
	IEnumerator ParkingDelay(float waitTime) {
        yield return new WaitForSeconds(waitTime);
		if(parkingDifficulty == vehiclePointsCounter){
			LevelCheckpoint[] levelCheckpoints = FindObjectsOfType(typeof(LevelCheckpoint)) as LevelCheckpoint[];
			// Compares against all LevelCheckpoint objects currently active in the scene.
			if(levelCheckpoints.Length == levelCheckpointsCounter){
				Debug.Log ("completed");
				if (OnParkingCompleted != null)
					OnParkingCompleted();
			}
		}
    }
}
