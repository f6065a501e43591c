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
	/// Resumes play and hides the lost panel whatever the loss status is. The status switch does
	/// not change the outcome.
	/// </summary>
	private void ContinueGame ()
	{
		switch (GameController.getInstance().getStatus()) {
		case GameController.status.LOST_COLLISION:
			break;
		case GameController.status.LOST_TIME_ELAPSED:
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
