/*
 * Plays the honk clip on loop while the button is held and stops it on release.
 */
using UnityEngine;

public class Honk : MonoBehaviour
{
	
	
	public AudioClip honk;
	
	void OnPress(bool isDown)
	{
		
		if(isDown)
			SoundManager.getInstance().PlaySoundLoop(honk);
		else
		{
			SoundManager.getInstance().StopSoundLoop();
		}
		
	}
	void Update()
	{
		
	}
}
