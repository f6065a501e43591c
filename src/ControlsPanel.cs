/*
 * Runs a carousel of control schemes. On enable it places the panel at the slot of the active
 * controller. Each PREV or NEXT click moves a counter shared by all instances, wrapping at both
 * ends, then slides or jumps the panel and stores the matching controller type.
 */
using UnityEngine;

public class ControlsPanel : MonoBehaviour {

	public enum ButtonType{PREV, NEXT};
	public ButtonType buttonType;
	public GameObject controlPanel;

	private float[] controllsPositions = new float[3];
	public bool isCareousel = false;
	public bool slidingEnabled = false;
	/// <summary>
	/// It is static so that separate PREV and NEXT button components step the same index.
	/// </summary>
	private static int controllerCounter = 0;

	void OnEnable ()
	{
		// Slots are 300 units apart, and the panel's x is the slot number times -300; for example,
		// slot 1 gives x = -300.
		controllsPositions[0] = 0;
		controllsPositions[1] = -300;
		controllsPositions[2] = -600;

		Controllers.controllerTypes active = Controllers.getActiveController();

		switch (active) {
			case Controllers.controllerTypes.LEFT:
				controllerCounter = 0;
				break;
			case Controllers.controllerTypes.RIGHT:
				controllerCounter = 1;
				break;
			case Controllers.controllerTypes.TILE:
				controllerCounter = 2;
				break;
			// WHEEL also lands on slot 2, the last of the three positions.
			case Controllers.controllerTypes.WHEEL:
				controllerCounter = 2;
				break;
		}	
		controlPanel.transform.localPosition =  new Vector3(controllsPositions[controllerCounter],0, 0);
	}

	void OnClick ()
	{
		switch (buttonType) {
			case ButtonType.PREV:
				if (controllerCounter-1 >= 0) {
					controllerCounter--;
				} else {
					// Wraps from the first slot to the last: 0 becomes 2, and NEXT from 2 becomes
					// 0.
					controllerCounter = controllsPositions.Length-1;				
				}
				break;
			case ButtonType.NEXT:
				if (controllerCounter+1 < controllsPositions.Length) {
					controllerCounter++;
				} else {
					controllerCounter = 0;
				}
				break;
		}
		if (slidingEnabled) {
		SpringPanel.Begin(controlPanel, 
		                                                new Vector3(controllsPositions[controllerCounter], controlPanel.transform.localPosition.y, 0), 
		                                                10.5f);
		} else {
			controlPanel.transform.localPosition =  new Vector3(controllsPositions[controllerCounter],0, 0);
		}
		updateController();                           
	}

	void updateController ()
	{
		switch (controllerCounter) {
		case 0:
			Controllers.setController(Controllers.controllerTypes.LEFT);
			break;
		case 1:
			Controllers.setController(Controllers.controllerTypes.RIGHT);
			break;
		case 2:
			Controllers.setController(Controllers.controllerTypes.TILE);
			break;
		case 3:
			Controllers.setController(Controllers.controllerTypes.WHEEL);
			break;
		}
	}

}
