/*
 * On click, hides the pause panel and unpauses the game.
 */
using UnityEngine;

public class ResumeGame : MonoBehaviour
{
	
	public GameObject pausePanel;
	
	private void OnClick()
	{
		NGUITools.SetActive(pausePanel,false);
		
		
		GameController.getInstance().unpauseGame();
	}
}
