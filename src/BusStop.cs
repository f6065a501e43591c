using UnityEngine;

/// <summary>
/// A stop on a route. Shown, its mark's Objective triggers can be entered; Spawn shows its waiting
/// passengers.
/// </summary>
public class BusStop : MonoBehaviour
{
	public GameObject passengers;
	public BusStopMark mark;

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(passengers, false);
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void Spawn()
	{
		NGUITools.SetActive(passengers, true);
	}

	public void StopSpawn()
	{
		NGUITools.SetActive(passengers, false);
	}
}
