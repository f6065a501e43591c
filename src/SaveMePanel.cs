using UnityEngine;

/// <summary>
/// A lost panel that offers to continue.
/// </summary>
public class SaveMePanel : MonoBehaviour
{
	public RescueCounterInfo rescueCounter;

	public void Init()
	{
		rescueCounter.Refresh();
	}
}
