using UnityEngine;

/// <summary>
/// The run's result. A won run earns stars from its time (under targetTime3 three, under
/// targetTime2 two, else one); the level keeps its best stars and best score (the passengers
/// carried), and the mode's next level is unlocked.
/// </summary>
public class EndPanel : MonoBehaviour
{
	public GameObject wonPanel;
	public GameObject lostPanel;
	public GameObject[] stars;
	public UILabel timeLabel;
	public UILabel passengersLabel;

	void OnEnable()
	{
		Show();
	}

	public void Show()
	{
		GameController game = GameController.getInstance();
		SingleLevel level = ScreenController.getInstance().currentLevel;
		int earned = 0;

		if (game.won)
		{
			earned = game.time < level.targetTime3 ? 3 : (game.time < level.targetTime2 ? 2 : 1);
			if (earned > level.stars)
			{
				level.stars = earned;
			}
			if (game.currentVehicle.passengersCount > level.score)
			{
				level.score = game.currentVehicle.passengersCount;
			}
			SingleLevel next = ScreenController.getInstance().currentMode.getNextLevel();
			if (next != null)
			{
				next.unlocked = true;
			}
		}

		NGUITools.SetActive(wonPanel, game.won);
		NGUITools.SetActive(lostPanel, !game.won);
		for (int i = 0; i < stars.Length; i++)
		{
			NGUITools.SetActive(stars[i], i < earned);
		}
		timeLabel.text = MGTools.floatToTime(game.time);
		passengersLabel.text = game.currentVehicle.passengersCount.ToString();
	}
}
