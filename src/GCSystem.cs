/*
 * Wraps Google Play Games through Unity's Social API. A lazily created singleton activates the
 * platform and signs the user in, opens the achievement and leaderboard screens, and keeps a
 * running score total in PlayerPrefs that it reports to one leaderboard.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GCSystem {
	private string levelName = "bus_overall";
	
	private static GCSystem _instance = null;
	
	public static GCSystem getInstance () {
		if (_instance == null) {
			_instance = new GCSystem ();
		}
		
		return _instance;
	}
	
	public void init () {
		Debug.Log ("init1");
		// The flag marks the first launch of an install; activation and sign-in run on every launch.
		if (!PlayerPrefs.HasKey("GooglePlayInit")) {
			PlayerPrefs.SetInt ("GooglePlayInit", 1);
		}
		PlayGamesPlatform.Activate();
		Debug.Log ("init2");
		if (!Social.Active.localUser.authenticated) {
			// authenticate user:
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					}
			});
		}
	}

	public void ShowAchievements () {
		
			Social.ShowAchievementsUI();
	}
	
	public void ShowLeaderboard () {
		if (Social.Active.localUser.authenticated) {
			// show leaderboard UI
			Social.ShowLeaderboardUI();
		}
	}
	
	/// <summary>
	/// Reports the new running total rather than the single score. For example, a stored 120 plus
	/// 30 reports and saves 150. The save does not wait for the report's callback.
	/// </summary>
	public void AddScore (int score) {
		int prevOverall = 0;
		if (PlayerPrefs.HasKey ("overall_score")) {
			prevOverall = PlayerPrefs.GetInt ("overall_score");
		}
		prevOverall += score;
		
		Social.ReportScore (prevOverall, "YOUR_LEADERBOARD_ID", (bool success) => {
		} );
		
		PlayerPrefs.SetInt ("overall_score", prevOverall);
	}
}
