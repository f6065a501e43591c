/*
 * Forwards a click to GameController's restartGame.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour 
{
	void OnClick()
	{
		GameController.getInstance().restartGame();
	}
}
