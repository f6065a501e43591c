// Stand-in for Unity's Social API (the Google Play sign-in behind it): nobody is signed in,
// Authenticate and ReportScore call back with false, the UI calls write a line.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform { ILocalUser localUser { get; } }

	class LocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }
		public void Authenticate (Action<bool> callback) { Debug.Log ("Social: sign-in refused"); callback (false); }
	}

	class Platform : ISocialPlatform { public ILocalUser localUser { get; } = new LocalUser (); }
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active { get; } = new Platform ();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ShowAchievementsUI () { Debug.Log ("Social: achievements UI"); }
		public static void ShowLeaderboardUI () { Debug.Log ("Social: leaderboard UI"); }
		public static void ReportScore (long score, string board, Action<bool> callback) { Debug.Log ("Social: score " + score + " not reported"); callback (false); }
	}
}
