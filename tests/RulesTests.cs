// The first commit's rules that need only the engine stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks rules that need no host or scene: time formatting, small integer helpers, list shuffling,
/// control settings kept in PlayerPrefs, store item ownership and achievement thresholds. The
/// achievement tests call TruckerAchievements.init, load the achievement assets, write the matching
/// PlayerPrefs value, then run an update for that category.
/// </summary>
public class RulesTests : Play
{
	[Fact]
	public void FloatToTimeCarriesMinutesAndCapsSeconds ()
	{
		// Whole minutes carry out of the seconds and fractions are dropped, not rounded: 125.4
		// gives 2 min 5 s, 59.6 stays 59 s, and 600 gives exactly 10 min.
		Assert.Equal ("00:02:05", MGTools.floatToTime (125.4f));
		Assert.Equal ("00:00:59", MGTools.floatToTime (59.6f));
		Assert.Equal ("00:10:00", MGTools.floatToTime (600f));
	}

	[Fact]
	public void SumsAndFactorialsStartAtOne ()
	{
		// LinearSum(n) is 1 + 2 + … + n, with 0 giving 1 rather than 0; 5 gives 15.
		Assert.Equal (1, MGTools.LinearSum (0));
		Assert.Equal (15, MGTools.LinearSum (5));
		Assert.Equal (1, MGTools.Factorial (1));
		Assert.Equal (120, MGTools.Factorial (5));
	}

	[Fact]
	public void ShuffleKeepsEveryItem ()
	{
		var list = Enumerable.Range (1, 50).ToList ();
		// Shuffle works in place and returns the same list, and sorting it back must give all 50
		// items.
		var same = MGTools.Shuffle (list);
		Assert.Same (list, same);
		Assert.Equal (Enumerable.Range (1, 50), same.OrderBy (x => x));
	}

	[Fact]
	public void ControlSettingsDefaultsAndPriority ()
	{
		// With no keys, RIGHT is active and its key is written as 1; once LEFT and WHEEL are set
		// as well, WHEEL wins over both.
		Assert.Equal (Controllers.controllerTypes.RIGHT, Controllers.getActiveController ());
		Assert.Equal (1, PlayerPrefs.GetInt ("controller_right"));
		PlayerPrefs.SetInt ("controller_left", 1);
		PlayerPrefs.SetInt ("controller_wheel", 1);
		Assert.Equal (Controllers.controllerTypes.WHEEL, Controllers.getActiveController ());

		// Gear shift defaults on and the value 2 turns it off; sensitivity reads 0.5 until its key
		// holds another value.
		Assert.True (Controllers.getGearShift ());
		PlayerPrefs.SetInt ("Controlls_GearShift", 2);
		Assert.False (Controllers.getGearShift ());

		Assert.Equal (0.5f, Controllers.getSensitivity ());
		PlayerPrefs.SetFloat ("Controlls_Sensitivity", 0.8f);
		Assert.Equal (0.8f, Controllers.getSensitivity ());
	}

	[Fact]
	public void InappOwnershipAndUnlockOther ()
	{
		// An item with no store key counts as owned; one with a key starts locked, and unlocking
		// it also marks each item in unlockOther as store-unlocked.
		var free = ScriptableObject.CreateInstance<Inapp> ();
		Assert.True (free.unlocked);
		Assert.True (free.storeUnlocked);

		var other = ScriptableObject.CreateInstance<Inapp> ();
		other.anroid_key = "other";
		var item = ScriptableObject.CreateInstance<Inapp> ();
		item.anroid_key = "item";
		item.unlockOther = new [] { other };
		Assert.False (item.unlocked);
		item.unlocked = true;
		Assert.True (item.unlocked);
		Assert.True (other.storeUnlocked);
	}

	[Fact]
	public void AchievementsMarkTheLowestQualifyingOnePerCall ()
	{
		TruckerAchievements.init ();
		var high = Resources.LoadAll ("Achievements", typeof (TruckerAchievement)).Cast<TruckerAchievement> ()
			.Where (a => a.type == TruckerAchievement.TYPE.HIGHSCORE).OrderBy (a => a.value).ToList ();
		PlayerPrefs.SetInt ("highscore", 300);
		// At 300 only the lowest highscore achievement is marked.
		TruckerAchievements.updateAchievements ("highscore");
		Assert.Equal (new [] { true, false, false }, high.Select (a => a.isDone));
		TruckerAchievements.updateAchievements ("highscore");
		Assert.False (high [1].isDone); // 300 is not above the 300 threshold: strict
	}

	[Fact]
	public void AchievementThresholdsAreInclusiveForObstaclesAndExactForStars ()
	{
		TruckerAchievements.init ();
		var all = Resources.LoadAll ("Achievements", typeof (TruckerAchievement)).Cast<TruckerAchievement> ().ToList ();
		// An obstacle count meets its threshold when equal, but a star count must match exactly,
		// so 6 misses the 5-star achievement and 5 hits it. Both values are stored as floats.
		var obstacle10 = all.Single (a => a.type == TruckerAchievement.TYPE.OBSTACLE && a.value == 10);
		PlayerPrefs.SetFloat ("truck_obstacle", 10);
		TruckerAchievements.updateAchievements ("obstacle");
		Assert.True (obstacle10.isDone);

		var stars5 = all.Single (a => a.type == TruckerAchievement.TYPE.STARS && a.value == 5);
		PlayerPrefs.SetFloat ("truck_3stars", 6);
		TruckerAchievements.updateAchievements ("stars");
		Assert.False (stars5.isDone);
		PlayerPrefs.SetFloat ("truck_3stars", 5);
		TruckerAchievements.updateAchievements ("stars");
		Assert.True (stars5.isDone);

		// resetAchievements clears isDone on the loaded assets.
		TruckerAchievements.resetAchievements ();
		Assert.False (stars5.isDone);
	}
}
