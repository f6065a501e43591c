/*
 * Binds a scroll bar's size to the music, sound or sensitivity setting. Start loads the current
 * value into barSize, and finishing a drag, stepping up or down, or saving writes barSize back to
 * the setting chosen by type.
 */
using UnityEngine;

public class SettingsScroll : MonoBehaviour {
	
	public enum ScrollType {MUSIC, SOUND, SENSIVITY};
	public UI2DSprite foreground;
	public ScrollType type;
	public float stepValue = 0.01f;
	protected UIScrollBar scroll;


	public virtual void Start () {
		scroll = this.gameObject.GetComponent<UIScrollBar>();
		// This handler is subscribed once here, so a drag writes the value only when the drag
		// ends.
		scroll.onDragFinished += OnChange;
		switch (type) {
			case ScrollType.MUSIC:
				scroll.barSize = SoundManager.getInstance().GetMusicValue();
				break;
			case ScrollType.SOUND:
				scroll.barSize = SoundManager.getInstance().GetSoundValue();
				break;
			case ScrollType.SENSIVITY:
				scroll.barSize = Controllers.getSensitivity();
				break;
		}
	}

	public void OnChange ()
	{
		updateValues();
	}
	
	public void up ()
	{
		// Each step goes through OnChange, so the setting is written at every step and not only on
		// release.
		if (scroll.barSize < 1.0f) {
			scroll.barSize += stepValue;
			OnChange();
		}
	}
	
	public void down ()
	{
		if (scroll.barSize > 0.0f) {
			scroll.barSize -= stepValue;
			OnChange();
		}
	}
	
	public void save ()
	{
		updateValues();
	}


	private void updateValues ()
	{
		switch (type) {
		case ScrollType.MUSIC:
			SoundManager.getInstance().SetMusicValue(scroll.barSize);
			break;
		case ScrollType.SOUND:
			SoundManager.getInstance().SetSoundValue(scroll.barSize);
			break;
		case ScrollType.SENSIVITY:
			Controllers.setSensitivity(scroll.barSize);
			break;
		}
	}
}
