using UnityEngine;

/// <summary>
/// A light that is red or green; its stop line (a layer-12 trigger) is active only while red.
/// </summary>
public class TrafficLight : MonoBehaviour
{
	public GameObject redLight;
	public GameObject greenLight;
	public GameObject stopLine;
	public LightController.LightColors color;

	public void Init(LightController.LightColors lightColor)
	{
		color = lightColor;
		UpdateLight();
	}

	public void ChangeLight()
	{
		color = color == LightController.LightColors.RED ? LightController.LightColors.GREEN : LightController.LightColors.RED;
		UpdateLight();
	}

	private void UpdateLight()
	{
		bool red = color == LightController.LightColors.RED;
		NGUITools.SetActive(redLight, red);
		NGUITools.SetActive(greenLight, !red);
		NGUITools.SetActive(stopLine, red);
	}
}
