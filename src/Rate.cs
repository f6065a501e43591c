using UnityEngine;

/// <summary>
/// Asks for a rating through the scene's RatePopup every third win, until the player has answered.
/// </summary>
public class Rate
{
	public RatePopup ratePopup;

	private static Rate _instance = null;

	public static Rate getInstance()
	{
		if (_instance == null)
		{
			_instance = new Rate();
		}
		return _instance;
	}

	public void init()
	{
		GameObject popup = GameObject.Find("RatePopup");
		ratePopup = popup != null ? popup.GetComponent<RatePopup>() : null;
	}

	public void checkRate()
	{
		if (PlayerPrefs.HasKey("rate_answered"))
		{
			return;
		}

		int wins = PlayerPrefs.GetInt("rate_wins", 0) + 1;
		PlayerPrefs.SetInt("rate_wins", wins);
		if (wins % 3 == 0 && ratePopup != null)
		{
			ratePopup.Show();
		}
	}

	/// <summary>The player has answered: no more asking.</summary>
	public static void Answered()
	{
		PlayerPrefs.SetInt("rate_answered", 1);
		PlayerPrefs.Save();
	}
}
