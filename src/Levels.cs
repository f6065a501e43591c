/*
 * Holds level data in static state. init loads the SingleLevel assets under Resources/Levels once,
 * and a list of Level records is indexed by 1-based level numbers. A scene instance, found by
 * name, loads level prefabs from Resources by number and keeps the obstacles that register in
 * their Awake, so restart can reset each one. setLevel, getLevel and unlockLevel index the list
 * with number minus one, so the list must hold an entry for that number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Levels : MonoBehaviour {
	
	public static int currentLevel = 1;
	public static Level currentLevelObject = null;
	
	private static List<Level> _currentLevels = new List<Level>();
	
	private static Levels _instance = null;
	
	private List<Obstacle> _obstacles = new List<Obstacle>();
	
	private static int levelCheckCheckpoints = 0;
	
	public enum LevelTypes{
		NORMAL,
		RAIN,
		SNOW
	}
	
	public enum TruckTypes{
		TRUCK_1,
		TRUCK_2,
		TRUCK_3
	}
	
	private string levelResourcesPath = "Levels/Level";
	
	
	private GameObject currentLevelGO;
	
	private static SingleLevel[] dbLevels = new SingleLevel[0];
	
	public static void init()
	{
		Debug.Log ("Levels.init");
		// Loads only while the array is empty, so later calls reuse the loaded assets. If none
		// were found, the next call tries again.
		if(dbLevels.Length == 0)
		{
			
		dbLevels = System.Array.ConvertAll<UnityEngine.Object, SingleLevel>
								(Resources.LoadAll("Levels", typeof(SingleLevel)), o => (SingleLevel)o);
		}
	}
	
	public static SingleLevel[] getAllLevels()
	{
		return dbLevels;
	}
	
	
	public static List<Level> getLevels()
	{
		return _currentLevels;
	}
	
	public GameObject LoadLevel(SingleLevel lvl)
	{
		// For example, number 4 loads "Levels/Level_4". The result is null if no GameObject exists
		// there.
		return Resources.Load( levelResourcesPath + "_" + lvl.number, typeof( GameObject ) ) as GameObject;
	}
	
	public static Levels getInstance()
	{
		
		if(_instance == null && GameObject.Find("Levels"))
		{
			_instance = GameObject.Find("Levels").GetComponent<Levels>(  );
		}
		
		return _instance;
	}
	
	public static void setLevel( int level )
	{
		currentLevel = level;
		// Level numbers start at 1, so setLevel(1) reads index 0. A number past the list throws
		// ArgumentOutOfRangeException.
		currentLevelObject = _currentLevels[level - 1];
	}
	
	public static Level getLevel()
	{
		return _currentLevels[currentLevel - 1];
	}
	
	public static Level getLevelNext()
	{
		// Because currentLevel is 1-based, index currentLevel is the next level. With 3 levels and
		// currentLevel 3, 3 < 3 fails and the result is null.
		if( currentLevel < _currentLevels.Count )
		{
			return _currentLevels[currentLevel];
		}
		else
		{
			return null;
		}
	}
	
	public static Level getLevel( int num )
	{
		return _currentLevels[num - 1];
	}
	
	public void updateLevelPosition()
	{
	}
	
	/// <summary>
	/// An in-memory record of a level's type, badges, scores, number and unlocked flag. save always
	/// returns false.
	/// </summary>
	public class Level
	{
		
		public LevelTypes type;
		public TruckTypes truckType;
		private bool unlocked;
		private bool speedBadge;
		private bool parkingBadge;
		private bool cleanBadge;
		private int highscore;
		private int score;
		private int number;
		/// <summary>
		/// Each level allows 120 units until TimeNeed is set.
		/// </summary>
		private int timeNeed = 120;
		
		public bool save()
		{
			return false;			
		}

		public int TimeNeed
		{
			get{
				return timeNeed;
			}
			set{
				timeNeed = value;
			}
		}

		public bool CleanBadge
		{
			get{
				return cleanBadge;
			}
			set{
				cleanBadge = value;
			}
		}

		public int Number
		{
			get{
				return number;
			}
			set{
				number = value;
			}
		}

		public bool ParkingBadge
		{
			get{
				return parkingBadge;
			}
			set{
				parkingBadge = value;
			}
		}
		public int Score
		{
			get{
				return score;
			}
			set{
				score = value;
			}
		}

		public int HighScore
		{
			get{
				return highscore;
			}
			set{
				highscore = value;
			}
		}



		public bool SpeedBadge
		{
			get{
				return speedBadge;
			}
			set{
				speedBadge = value;
			}
		}

		public LevelTypes Type
		{
			get{
				return type;
			}
			set{
				 type = value;
			}
		}

		public bool Unlocked
		{
			get{
				return unlocked;
			}
			set{
				 unlocked = value;
			}
		}
	}
	
	public void addObstacle(Obstacle ob)
	{
		_obstacles.Add(ob);
	}
	
	public void restart(){
		
		
		foreach(Obstacle ob in _obstacles)
		{
			ob.restart();
		}
	}
	
	public static int getCheckpointsNumber()
	{
		return levelCheckCheckpoints;
	}
	
	public void unlockLevel()
	{
		// Unlocks the level after the current one. On the last level getLevel is past the list and
		// throws.
		Level lv = getLevel(currentLevel+1);
		lv.Unlocked = true;
	}
	
	public void unlockLevel(int num)
	{
		Level lv = getLevel(num);
		lv.Unlocked = true;
	}
	
	public static void unlockLevelHack(int num)
	{
		Level lv = getLevel(num);
		lv.Unlocked = true;
	}
}
