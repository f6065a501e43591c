/*
 * Shows either the easy or the pro gear-shift object: it reads the setting from Controllers at
 * start, and on each click it changes the setting, writes it back and refreshes which object is
 * active.
 */
using UnityEngine;

public class ChangeGearShift : MonoBehaviour {
	
	public enum SwitchType{CLICK, TWO_BUTTONS};
	public GameObject easy;
	public GameObject pro;
	public SwitchType changeType;
	private bool hasProGear;
	
	void Start () {
		hasProGear = Controllers.getGearShift();
		updateStatus();
	}

	void OnClick () {
		switch (changeType) {
		case SwitchType.CLICK:
			hasProGear = !hasProGear;
			break;
		case SwitchType.TWO_BUTTONS:
			// In TWO_BUTTONS mode the clicked object's name decides: only an object named ProOff
			// turns pro on, and any other name turns it off.
			if (this.gameObject.name == "ProOff") {
				hasProGear = true;
			} else {
				hasProGear = false;
			}	
			break;
		}
		Controllers.setGearShift(hasProGear);
		updateStatus();
	}

	private void updateStatus ()
	{
		if (hasProGear) {
			NGUITools.SetActive(easy, false);
			NGUITools.SetActive(pro, true);
		} else {
			NGUITools.SetActive(easy, true);
			NGUITools.SetActive(pro, false);
		}
	}

}
