/*
 * Draws one level tile from a SingleLevel and opens that level on click. Init stores the level and
 * calls Refresh. Refresh renames the GameObject to the level number, toggles the paired active and
 * inactive sprites by the unlocked flag, and tints labels either white or a fixed RGB tint. It
 * also shows a passenger count and lights the first stars entries up to level.stars. Clicking an
 * unlocked tile records it as ScreenController's currentLevel and loads the preGame scene, while
 * clicking a locked one opens the LevelLockedPopup found by name.
 */
using UnityEngine;

[System.Serializable]
public class LevelItem : MonoBehaviour 
{
	public SingleLevel level;
	public GameObject levelLockedPopup;
	
	public GameObject activeBackground;
	public GameObject inactiveBackground;
	
	public UILabel levelLabel;
	public UILabel levelNameLabel;
	
	public GameObject lockedIcon;
	public GameObject badgeIcon;
	
	public GameObject activeIcon;
	public GameObject inactiveIcon;
	
	public GameObject activeTrafficIcon;
	public GameObject inactiveTrafficIcon;


	public GameObject[] stars;
	public GameObject starsWrapper;
	
	public UILabel passengersValue;
	public UI2DSprite passengersIcon;
	
	public void Init(SingleLevel lvl)
	{
		level = lvl;
		Refresh();
	}
	
	public void Refresh()
	{
		gameObject.name = level.number.ToString();
		
		if(levelLabel != null)
			levelLabel.text = level.showNumber.ToString();
	
		int _stars = level.stars;
		
		if (level.unlocked)
		{
			NGUITools.SetActive(starsWrapper, true);
			NGUITools.SetActive(activeBackground, true);
			NGUITools.SetActive(inactiveBackground, false);
					
			// Optional icon pairs are keyed on their active member: when activeIcon or
			// activeTrafficIcon is assigned, its inactive partner is toggled along with it.
			if (activeIcon != null)
			{	
				NGUITools.SetActive(activeIcon, true);
				NGUITools.SetActive(inactiveIcon, false);
			}
			
			if (activeTrafficIcon != null)
			{	
				NGUITools.SetActive(activeTrafficIcon, true);
				NGUITools.SetActive(inactiveTrafficIcon, false);
			}
			
			if (levelNameLabel != null)
				levelNameLabel.color = Color.white;
			
			if (levelLabel != null)
				levelLabel.color = Color.white;
			
			if (passengersValue != null)
				passengersValue.color = Color.white;
			
			if(passengersIcon != null)
				passengersIcon.color = Color.white;
			
			NGUITools.SetActive(lockedIcon, false);
		}
		else
		{
			NGUITools.SetActive(starsWrapper, false);
			
			NGUITools.SetActive(activeBackground, false);
			NGUITools.SetActive(inactiveBackground, true);
			
			if (activeIcon != null)
			{
				NGUITools.SetActive(activeIcon, false);
				NGUITools.SetActive(inactiveIcon, true);
			}
			
			if (activeTrafficIcon != null)
			{	
				NGUITools.SetActive(activeTrafficIcon, false);
				NGUITools.SetActive(inactiveTrafficIcon, true);
			}

			// Locked tiles use the same fixed RGB tint that ModeItem uses for locked mode headers.
			if(levelNameLabel != null)
				levelNameLabel.color = new Color(20/255.0f, 78/255.0f, 165/255.0f);
			
			if (levelLabel != null)
				levelLabel.color = new Color(20/255.0f, 78/255.0f, 165/255.0f);
			
			if (passengersValue != null)
				passengersValue.color = new Color(20/255.0f, 78/255.0f, 165/255.0f);
			
			if(passengersIcon != null)
				passengersIcon.color = new Color(20/255.0f, 78/255.0f, 165/255.0f);
	
			NGUITools.SetActive(lockedIcon, true);
		}
		
		
		// The passenger count shown is level.number plus 9; for example, level 1 shows 10.
		if (passengersValue != null)
			passengersValue.text = (9+level.number).ToString();
		
		
		// Exactly three star slots are read, so stars needs at least three entries. With
		// level.stars = 2, stars[0] and stars[1] show and stars[2] is hidden.
		for (int i=0;i<3;i++)
		{
			if ( i < _stars )
			{
				NGUITools.SetActive(stars[i], true);
			}
			else
			{
				NGUITools.SetActive(stars[i], false);
			}
		}
	}
	
	public void OnClick()
	{  
		if (level.unlocked)
		{
			// The ad is requested only when PlayerPrefs holds no "access" key.
			if (!PlayerPrefs.HasKey("access"))
			{
				MGAdsManager.getInstance().ShowAd("selectlevel");
			}
			
			ScreenController.getInstance().currentLevel = level;
			Application.LoadLevel("preGame");
		}
		else
		{
			// Requires an object named LevelLockedPopup that carries this component in the loaded
			// scene.
			GameObject.Find("LevelLockedPopup").GetComponent<LevelLockedPopup>().Show();
		}
	}
}
