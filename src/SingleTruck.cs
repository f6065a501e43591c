using UnityEngine;

/// <summary>
/// A vehicle (asset Trucks/Vehicle_N). The upgrade levels are kept in PlayerPrefs per truck and
/// start at 0; the max levels are data.
/// </summary>
public class SingleTruck : ScriptableObject
{
	public string vehicletName;
	public int num;
	/// <summary>Null or an empty key: owned from the start.</summary>
	public Inapp inapp;

	public int engineMaxLevel;
	public int handlingMaxLevel;
	public int passengersMaxLevel;
	public int protectionMaxLevel;

	/// <summary>Passengers boarding at each stop before any upgrade; each passengers level adds passengersPerLevel.</summary>
	public int passengersPerStop = 5;
	public int passengersPerLevel = 5;

	public bool unlocked
	{
		get { return inapp == null || inapp.unlocked; }
		set
		{
			if (value && inapp != null)
			{
				inapp.unlocked = true;
			}
		}
	}

	public int engineLevel { get { return GetLevel("engine"); } set { SetLevel("engine", value); } }
	public int handlingLevel { get { return GetLevel("handling"); } set { SetLevel("handling", value); } }
	public int passengersLevel { get { return GetLevel("passengers"); } set { SetLevel("passengers", value); } }
	public int protectionLevel { get { return GetLevel("protection"); } set { SetLevel("protection", value); } }

	private int GetLevel(string stat)
	{
		return PlayerPrefs.GetInt("truck_" + num + "_" + stat, 0);
	}

	private void SetLevel(string stat, int level)
	{
		PlayerPrefs.SetInt("truck_" + num + "_" + stat, level);
		PlayerPrefs.Save();
	}

	public int GetPassengersPerStop()
	{
		return passengersPerStop + passengersLevel * passengersPerLevel;
	}

	public GameObject LoadVehicle()
	{
		return Resources.Load("Vehicles/Vehicle_" + num, typeof(GameObject)) as GameObject;
	}
}
