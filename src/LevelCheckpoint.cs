/**
* This script provides observer interface via events for another part of the game communication
*/
using UnityEngine;

/// <summary>
/// Shows each checkpoint only while its checkpointPostion is within the three after the count of
/// checkpoints reached so far. One static event links all instances, so a pass through any
/// checkpoint advances every instance's counter.
/// </summary>
public class LevelCheckpoint : MonoBehaviour
{
	
	public delegate void LevelCheckpointTriggerEnter(GameObject levelCheckpoint);
	public static event LevelCheckpointTriggerEnter OnLevelCheckpointTriggerEnter;
	
	private int checkPointCounter = 0;
	private int visibleCheckpoints = 3;
	public int checkpointPostion = 1;
	
	private static void levelCheckpointTriggerEnter(GameObject levelCheckpoint){
	if (OnLevelCheckpointTriggerEnter != null)
		OnLevelCheckpointTriggerEnter(levelCheckpoint);
	}
	
	void Start (){
	
		ResetCheckpoint();
	}
	
	void OnEnable(){
		OnLevelCheckpointTriggerEnter += LevelCheckpointTrigger;
		GameController.OnResetLevel += ResetCheckpoint;
	}
	
	void OnDisable(){
		OnLevelCheckpointTriggerEnter -= LevelCheckpointTrigger;
		GameController.OnResetLevel -= ResetCheckpoint;
	}
	
	void LevelCheckpointTrigger(GameObject levelCheckpoint){
		
		checkPointCounter++;
		
		// With counter 2, position 4 passes 4 > 2 and 4 <= 5, so it is shown. Position 2, already
		// passed, and position 6 are hidden.
		if(checkpointPostion > checkPointCounter && checkpointPostion <= checkPointCounter + visibleCheckpoints)
		{
			showCheckpoint();
		}
		else
		{
			hideCheckpoint();
		}
	}
	
	void ResetCheckpoint(){
		checkPointCounter = 0;
		// After a reset, positions 1 to 3 are visible.
		if(checkpointPostion <= visibleCheckpoints)
		{
			showCheckpoint();
		}
		else
		{
			hideCheckpoint();
		}
	}
		
	
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Objective") {
			
			//make the next checkpoint visible
			if(checkpointPostion == checkPointCounter + 1){
				levelCheckpointTriggerEnter(gameObject);
			}
		}
	}
	 
	void OnTriggerExit(Collider col) {

	}
	
	void showCheckpoint(){
		this.renderer.enabled = true;
		this.collider.enabled = true;
	}
	
	void hideCheckpoint(){
		this.renderer.enabled = false;
		this.collider.enabled = false;
	}
	
	void OnDestroy(){
		OnLevelCheckpointTriggerEnter -= LevelCheckpointTrigger;
		GameController.OnResetLevel -= ResetCheckpoint;
	}
}
