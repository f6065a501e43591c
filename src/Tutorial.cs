using UnityEngine;

/// <summary>
/// One panel per mode ("Normal", "Weather", "Exam"), shown the first time that mode is played.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public GameObject[] panels;

	public void showTutorial(string mode)
	{
		if (PlayerPrefs.HasKey("tutorial_" + mode))
		{
			return;
		}
		PlayerPrefs.SetInt("tutorial_" + mode, 1);
		foreach (GameObject panel in panels)
		{
			NGUITools.SetActive(panel, panel.name == mode);
		}
	}
}
