using UnityEngine;

/// <summary>
/// A route under the Game scene's "Levels": the levels played on it, the vehicle's start point and
/// its bus stops in order. Only the current stop is shown.
/// </summary>
public class GameLevel : MonoBehaviour
{
	public SingleLevel[] levels;
	[HideInInspector]
	public SingleLevel level;
	public Transform startPoint;
	public BusStop[] busStops;

	private int current = 0;

	void OnEnable()
	{
		GameController.OnResetLevel += OnResetLevel;
	}

	void OnDisable()
	{
		GameController.OnResetLevel -= OnResetLevel;
	}

	/// <summary>A restarted run begins again at the current route's first stop.</summary>
	void OnResetLevel()
	{
		if (GameController.getInstance().currentLevel == this)
		{
			Init();
		}
	}

	public void Init()
	{
		CleanUp();
		current = 0;
		busStops[current].Show();
	}

	/// <summary>Hides the current stop and shows the next one; false after the last.</summary>
	public bool Next()
	{
		busStops[current].Hide();
		if (current + 1 >= busStops.Length)
		{
			return false;
		}
		current++;
		busStops[current].Show();
		return true;
	}

	public Transform GetVehiclePosition()
	{
		return startPoint;
	}

	/// <summary>Where the arrow points: the current stop.</summary>
	public Vector3 GetPosition()
	{
		return busStops[current].transform.position;
	}

	/// <summary>The current stop's mark, whose distance fills the progress bar.</summary>
	public Vector3 GetColliderPosition()
	{
		BusStop stop = busStops[current];
		return stop.mark != null ? stop.mark.transform.position : stop.transform.position;
	}

	public void StopSpawn()
	{
		busStops[current].StopSpawn();
	}

	public void CleanUp()
	{
		foreach (BusStop stop in busStops)
		{
			stop.StopSpawn();
			stop.Hide();
		}
	}
}
