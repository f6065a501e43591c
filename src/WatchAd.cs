using UnityEngine;

public class WatchAd : MonoBehaviour {
	
	public GameObject lostPanel;

	void OnEnable ()
	{
	}

	void OnDisable (){
	}

	void OnClick ()
	{
		ContinueGame ();
	}

	/// <summary>
	/// Resumes play after the loss: 10 s more after running out of time, another allowance after a
	/// collision; then hides the lost panel.
	/// </summary>
	private void ContinueGame ()
	{
		switch (GameController.getInstance().getStatus()) {
		case GameController.status.LOST_COLLISION:
			GameController.getInstance().resumeFromCollision();
			break;
		case GameController.status.LOST_TIME_ELAPSED:
			GameController.getInstance().resumeFromTime();
			break;
		}
		GameController.getInstance().unpauseGame();
		NGUITools.SetActive(lostPanel, false);
	}
	
	/// <summary>
	/// The ad-display callback resumes play the same way a click does.
	/// </summary>
	public void OnGameVideoAdDisplayed (string network, string placement)
	{
		ContinueGame();
	}

}
