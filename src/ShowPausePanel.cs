/*
 * On click, shows the given panel and pauses the game.
 */
using UnityEngine;

public class ShowPausePanel : MonoBehaviour
{
	
	public GameObject panel;
	
	private void OnClick()
	{
		
		NGUITools.SetActive(panel,true);
		GameController.getInstance().pauseGame();
	}
}
