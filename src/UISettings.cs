/*
 * Runs the settings screen. OnEnable loads sensitivity, music and sound into their bars, shows the
 * gear sprite for the stored gear shift and places the controller panel at the active controller's
 * slot. The gear button toggles and stores the gear setting, and the next and prev buttons slide
 * the panel one slot and store the matching controller type.
 */
using UnityEngine;

public class UISettings : MonoBehaviour {

	public UISettingsBar sensitivity;
	public UISettingsBar music;
	public UISettingsBar sound;
	public UISprite gear;
	public GameObject controlPanel;

	private bool hasProGear;
	private int controllerCounter;
	/// <summary>
	/// Holds four slots 300 units apart, one per controller type; for example, WHEEL maps to
	/// counter 3 and x = -900.
	/// </summary>
	private float[] controllsPositions = new float[4];

	void OnEnable(){
		controllsPositions[0] = 0;
		controllsPositions[1] = -300;
		controllsPositions[2] = -600;
		controllsPositions[3] = -900;
		Debug.Log( SoundManager.getInstance().GetMusicValue() );
		sensitivity.setValue(Controllers.getSensitivity());
		music.setValue(SoundManager.getInstance().GetMusicValue());
		sound.setValue(SoundManager.getInstance().GetSoundValue());
		Controllers.controllerTypes active = Controllers.getActiveController();
		Debug.Log(active);
		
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
		case Controllers.controllerTypes.WHEEL:
			controllerCounter = 3;
			break;
		}
		
		hasProGear = Controllers.getGearShift();
		if (hasProGear) {
			gear.spriteName = "gearshift_pro";
		} else {
			gear.spriteName = "gearshift_easy";
		}	
		// The panel jumps into place here without animation; only next and prev slide it with
		// SpringPanel.
		controlPanel.transform.localPosition =  new Vector3(controllsPositions[controllerCounter],0, 0);
	}

	void OnDisable ()
	{
		Destroy(controlPanel.GetComponent<SpringPanel>());
		Destroy(controlPanel.GetComponent<UIPanel>());
	}
	

	private void OnControllsDragFinish ()
	{
	}
	
	public void switchGear ()
	{
		// The sprite is chosen from the old value before the flip, so it ends up showing the new
		// state.
		if (hasProGear) {
			gear.spriteName = "gearshift_easy";
		} else {
			gear.spriteName = "gearshift_pro";
		}
		hasProGear = !hasProGear;
		Controllers.setGearShift(hasProGear);
	}

	public void nextController ()
	{	
		// Unlike the carousel buttons, stepping stops at the last slot instead of wrapping, and
		// the controller is stored only when the counter actually moves.
		if (controllerCounter+1 < controllsPositions.Length) {
			controllerCounter++;
			SpringPanel.Begin(controlPanel, 
			                                                new Vector3(controllsPositions[controllerCounter], controlPanel.transform.localPosition.y, 0), 
			                                                10.5f);
			updateController();
		}
	}
	
	public void prevController ()
	{
		// Stepping stops at slot 0 in the same way.
		if (controllerCounter-1 >= 0) {
			controllerCounter--;
			SpringPanel.Begin(controlPanel, 
			                                                new Vector3(controllsPositions[controllerCounter], controlPanel.transform.localPosition.y, 0), 
			                                                10.5f);
			updateController();
		}
	}
	
	public void resetAchiements ()
	{
		TruckerAchievements.resetAchievements();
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
