/*
 * Tracks achievements loaded from the Achievements resources and marks at most one as done for
 * each event. updateAchievements reads a stored progress value from PlayerPrefs and picks the
 * lowest-value unfinished achievement of the matching type that the progress meets. It marks that
 * achievement done only if it is worth points. init must run first to fill the static array, and
 * resetAchievements clears every done flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TruckerAchievements
{
    /// <summary>
    /// This array stays null until init runs, and resetAchievements expects it to be loaded.
    /// </summary>
    private static TruckerAchievement[] dbAchievements;
    private static List<TruckerAchievement> achievements = new List<TruckerAchievement> ();
    public static bool gameCenterActivated = false;

    public static void init ()
    {

		Debug.Log("TRUCK ACHIEVEMENTS");

        // LoadAll returns plain Objects, and ConvertAll casts each one to TruckerAchievement.
        dbAchievements = System.Array.ConvertAll (Resources.LoadAll ("Achievements", typeof(TruckerAchievement)), o => (TruckerAchievement)o);

	}

    public static void updateAchievements (string gameEvent)
    {
        switch (gameEvent) {
        case "highscore":
            int value = PlayerPrefs.GetInt ("highscore");
            TruckerAchievement high = null;
            if (dbAchievements != null) {
                foreach (var a in dbAchievements) {
                    // Picks the smallest threshold strictly below the score; for example,
                    // thresholds 100, 500 and 1000 with a score of 600 select 100, and the next
                    // highscore event selects 500.
                    if (a.type == TruckerAchievement.TYPE.HIGHSCORE && !a.isDone && a.value < value) {
                        if (high == null) {
                            high = a;
                        } else {
                            if (a.value < high.value) {
                                high = a;
                            }
                        }
                    }
                }
            }
            if (high != null) {
                // An achievement with zero or fewer points is left unfinished, so the next event
                // picks it again.
                if (high.points > 0) {
                    high.isDone = true;
                }
            }
            break;
        case "distance":
            float dist = PlayerPrefs.GetFloat ("truck_distance");
            TruckerAchievement dAch = null;
            if (dbAchievements != null) {
                foreach (var a in dbAchievements) {
                    if (a.type == TruckerAchievement.TYPE.DISTANCE && !a.isDone && a.value < dist) {
                        if (dAch == null) {
                            dAch = a;
                        } else {
                            if (a.value < dAch.value) {
                                dAch = a;
                            }
                        }
                    }
                }
            }
            if (dAch != null) {
                if (dAch.points > 0) {
                    dAch.isDone = true;
                }
            }
            break;
        case "obstacle":
            float numberOfObstacles = PlayerPrefs.GetFloat ("truck_obstacle");
            TruckerAchievement oAch = null;
            if (dbAchievements != null) {
                foreach (var a in dbAchievements) {
                    // Obstacles compare with <=, so reaching the threshold exactly counts, unlike
                    // highscore and distance.
                    if (a.type == TruckerAchievement.TYPE.OBSTACLE && !a.isDone && a.value <= numberOfObstacles) {
                        if (oAch == null) {
                            oAch = a;
                        } else {
                            if (a.value < oAch.value) {
                                oAch = a;
                            }
                        }
                    }
                }
            }
            if (oAch != null) {
                if (oAch.points > 0) {
                    oAch.isDone = true;
                }
            }
            break;
        case "stars":
            float s3 = PlayerPrefs.GetFloat ("truck_3stars");
            TruckerAchievement s3Ach = null;
            if (dbAchievements != null) {
                foreach (var a in dbAchievements) {
                    // Stars need an exact match with the stored count, so every candidate has the
                    // same value and the first one in load order is kept.
                    if (a.type == TruckerAchievement.TYPE.STARS && !a.isDone && a.value == s3) {
                        if (s3Ach == null) {
                            s3Ach = a;
                        } else {
                            if (a.value < s3Ach.value) {
                                s3Ach = a;
                            }
                        }
                    }
                }
            }
Debug.Log(s3Ach);
            if (s3Ach != null) {
                if (s3Ach.points > 0) {
                    s3Ach.isDone = true;
                }
            }
            break;
        }
    }

    public static void resetAchievements (){
        foreach (var a in dbAchievements) {
            a.isDone = false;
        }
    }
}
