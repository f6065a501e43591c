/*
 * Holds a setting as a 0–100 value and shows it as a sprite fill. up and down step the value by
 * stepValue, and save writes value/100 to music, sound or sensitivity, chosen by the type string.
 */
using UnityEngine;

public class UISettingsBar : MonoBehaviour {
	
	public string type = string.Empty;
	public UISprite bar;

	public float stepValue = 0.5f;
	private float _val = 100;
	
	public void up ()
	{
		if (_val < 100.0f) {
			_val += stepValue;
			updateBar();
		}
	}
	
	public void down ()
	{
		if (_val > 0.0f) {
			_val -= stepValue;
			updateBar();
		}
	}

	public void save ()
	{
		updateValues();
	}

	public void setValue (float val){
		// Converts a 0–1 setting to a whole number on the 0–100 scale; for example, 0.734 becomes
		// 73 and fills 0.73.
		_val = (int)Mathf.Round(val * 100);
		updateBar();
	}

	private void updateValues ()
	{
		switch (type) {
		case "music":
			SoundManager.getInstance().SetMusicValue(_val/100);
			break;
		case "sound":
			SoundManager.getInstance().SetSoundValue(_val/100);
			break;
		case "sensivity":
			Controllers.setSensitivity(_val/100);
			break;
		}
	}

	private void updateBar ()
	{
		bar.fillAmount = _val/100;	
	}
}
