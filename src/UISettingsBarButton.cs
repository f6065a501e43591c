/*
 * While the button is pressed, it sends updateMethod to receiver every frame, and on release it
 * sends saveMethod once.
 */
using UnityEngine;

public class UISettingsBarButton : MonoBehaviour {
	
	public GameObject receiver;
	public string updateMethod;
	public string saveMethod;
	private bool isPressed = false;

	void OnPress (bool pressed)
	{
		isPressed = pressed;
		if (!pressed) {
			receiver.SendMessage(saveMethod);
		}
	}
	
	
	void Update ()
	{
		if (isPressed) {
			receiver.SendMessage(updateMethod);
		}
	}

}
