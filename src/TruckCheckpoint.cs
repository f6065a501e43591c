using UnityEngine;

public class TruckCheckpoint : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	/// <summary>
	/// Records the bus stop of the entered objective and counts it as an active checkpoint.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Objective")
		{
			GameController.getInstance().currentBusStop = col.gameObject.transform.parent.GetComponent<BusStopMark>().busStop;
			
			GameController.getInstance().checkpointsActive++;
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Objective")
		{
			//if we have met 2 check points, and going backward. number of stops will change from 2 to 1 accordingly
			if( GameController.getInstance().checkpointsActive > 0 )
				GameController.getInstance().checkpointsActive--;
		}
	}
}
