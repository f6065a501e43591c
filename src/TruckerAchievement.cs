/*
 * Describes an achievement as a ScriptableObject asset and keeps its done flag in PlayerPrefs. The
 * key is built from type and value, for example achievement_DISTANCE_1000_unlocked for type
 * DISTANCE and value 1000. Two achievements with the same type and value share one key.
 */
using UnityEngine;

public class TruckerAchievement : ScriptableObject {

	public string id;
	public string googleId;
	public TYPE type;
	public float value;
	public string name;
	public string description;
	public int points;
	
	public enum TYPE {
		HIGHSCORE,
		DISTANCE,
		STARS,
		OBSTACLE,
		OTHER
	}
	
	public bool isDone{ 
		get 
		{ 
			// A missing key reads as not done, and so does any stored number other than 1.
			if(PlayerPrefs.HasKey("achievement_"+type+"_"+value+"_unlocked")){
			
				if (PlayerPrefs.GetInt("achievement_"+type+"_"+value+"_unlocked") == 1) {
					return true;
				}
				else{
					return false;
				}
			}
			else{
				return false;
			}
		}
		set
		{ 
			// Inside the setter, value is the incoming bool, so the float field has to be reached
			// as this.value to build the same key as the getter.
			if (value) {
				PlayerPrefs.SetInt("achievement_"+type+"_"+this.value+"_unlocked", 1);
			}
			else{
				PlayerPrefs.SetInt("achievement_"+type+"_"+this.value+"_unlocked", 0);
			}
		}
	}
	
}
