using UnityEngine;

/// <summary>
/// The object "AIManager"; Restart puts back every AI car under it.
/// </summary>
public class AIManager : MonoBehaviour
{
	private static AIManager _instance = null;

	public static AIManager getInstance()
	{
		if (_instance == null && GameObject.Find("AIManager") != null)
		{
			_instance = GameObject.Find("AIManager").GetComponent<AIManager>();
		}
		return _instance;
	}

	public void Restart()
	{
		foreach (MGAIController car in GetComponentsInChildren<MGAIController>(true))
		{
			car.Restart();
		}
	}
}
