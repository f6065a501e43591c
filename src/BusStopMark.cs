using UnityEngine;

/// <summary>
/// Parent of a stop's two "Objective" triggers; busStop is the stop they belong to.
/// </summary>
public class BusStopMark : MonoBehaviour
{
	public BusStop busStop;
}
