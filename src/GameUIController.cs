/*
 * Drives the in-game HUD through NGUI. It shows and hides the pause, end, lost, mode and
 * on-position panels and a progress bar, animates the passenger count, and hides three star icons
 * as elapsed time reaches each level target time. One scene instance is found by object name and
 * cached by getInstance. Init must run after ScreenController has its current level and mode set,
 * because it reads both and SetTimer later uses the level it stores. Showing and hiding pause also
 * pauses and unpauses GameController.
 */
using UnityEngine;
using System.Collections;

public class GameUIController : MonoBehaviour
{
	public GameObject modePanel;
	public GameObject levelPanel;
	public CrashIcon crashIcon;
	public UIProgressBar progressBar;
	public GameObject passangersWrapper;
	public UILabel passangersUICount;
	public UILabel passangersCount;
	public GameObject onPositionPanel;
	public GameObject lostCollisionPanel;
	public GameObject lostTimePanel;
	public GameObject endPanel;
	public GameObject pausePanel;
	public GameObject settingsPanel;
	public GameObject infoPanel;
	public GameObject confirmPanel;
	public UILabel uiTimer;
	public GameObject starsWrapper;
	
	public GameObject[] stars;
	public GameObject redLight;
	
	public UICameraOrientation[] orientations;
	
	
	/// <summary>
	/// One Animation per star. In ESCAPE mode the entries stay null, and SetTimer checks for null
	/// before playing them.
	/// </summary>
	private Animation []starAnimations = new Animation[3];
	
	private SingleLevel currentLevel;

	private static GameUIController _instance = null;

	int passengersNum = 0;
	/// <summary>
	/// The count the passenger tween ends on.
	/// </summary>
	int passengersToNum = 0;
	
	/// <summary>
	/// Progress of the passenger tween, from 0 to about 1. It grows by frame time and is reset on
	/// each count update.
	/// </summary>
	float animationTimer = 0.0f;
	
	/// <summary>
	/// The object lookup only runs while nothing is cached. The result is null if no object has
	/// that name.
	/// </summary>
	public static GameUIController getInstance( )
	{
		if(_instance == null && GameObject.Find("GameUIController"))
		{
			_instance = GameObject.Find("GameUIController").GetComponent<GameUIController>();
		}
		
		return _instance;
	}
		

	public void Init()
	{

		NGUITools.SetActive(redLight,false);
		NGUITools.SetActive(endPanel,false);
		NGUITools.SetActive(lostTimePanel,false);
		NGUITools.SetActive(lostCollisionPanel,false);
		
		UpdatePassangersCount(0);
		
		currentLevel = ScreenController.getInstance().currentLevel;
		
		// Outside ESCAPE mode each star is shown and its animation is rewound, sampled and
		// stopped, so the star shows its first-frame pose at once instead of wherever an earlier
		// run left it.
		if(ScreenController.getInstance().currentMode.difficulty != Modes.ModeTypes.ESCAPE)
		{
		
			NGUITools.SetActive(passangersWrapper,true);
			NGUITools.SetActive(starsWrapper,true);
			
			NGUITools.SetActive(stars[0],true);
			NGUITools.SetActive(stars[1],true);
			NGUITools.SetActive(stars[2],true);
			starAnimations[0] = stars[0].GetComponent<Animation>();
			starAnimations[0].Rewind();
			starAnimations[0].Sample();
			starAnimations[0].Stop ();
			
			starAnimations[1] = stars[1].GetComponent<Animation>();
			starAnimations[1].Rewind();
			starAnimations[1].Sample();
			starAnimations[1].Stop ();
			
			
			starAnimations[2] = stars[2].GetComponent<Animation>();
			starAnimations[2].Rewind();
			starAnimations[2].Sample();
			starAnimations[2].Stop ();
		}
		else
		{
			NGUITools.SetActive(passangersWrapper,true);
			NGUITools.SetActive(starsWrapper,false);
			
			NGUITools.SetActive(stars[0],false);
			NGUITools.SetActive(stars[1],false);
			NGUITools.SetActive(stars[2],false);
			// A fresh array leaves all three entries null, which stops SetTimer from playing star
			// animations in this mode.
			starAnimations = new Animation[3];
		}
	}
	
	/// <summary>
	/// Shows and rewinds the stars the same way as the non-ESCAPE branch of Init, without touching
	/// any panel.
	/// </summary>
	public void RestartStars()
	{
		NGUITools.SetActive(stars[0],true);
		NGUITools.SetActive(stars[1],true);
		NGUITools.SetActive(stars[2],true);
		starAnimations[0] = stars[0].GetComponent<Animation>();
		starAnimations[0].Rewind();
		starAnimations[0].Sample();
		starAnimations[0].Stop ();
		
		starAnimations[1] = stars[1].GetComponent<Animation>();
		starAnimations[1].Rewind();
		starAnimations[1].Sample();
		starAnimations[1].Stop ();
		
		
		starAnimations[2] = stars[2].GetComponent<Animation>();
		starAnimations[2].Rewind();
		starAnimations[2].Sample();
		starAnimations[2].Stop ();
	}

	// Use this for initialization
	void Start()
	{
		NGUITools.SetActive(lostTimePanel,false);
		NGUITools.SetActive(lostCollisionPanel,false);
	}
	
	/// <summary>
	/// Activates the bar the first time it is used. In NGUI, UIProgressBar.value is a fraction from
	/// 0 to 1.
	/// </summary>
	public void SetProgressBar(float val)
	{
		if(progressBar != null)
		{
			if (!NGUITools.GetActive(progressBar.gameObject)) {
				NGUITools.SetActive(progressBar.gameObject,true);
			}
			
			progressBar.value = val;
		}
	}
	
	public void HideProgressBar(){
		
		if(progressBar != null)
		{
			NGUITools.SetActive(progressBar.gameObject,false);
		}
	}
	
	
	/// <summary>
	/// Sets the plain label to the final count at once, then restarts the tween for the animated
	/// label. StopCoroutine by name only works because the coroutine is also started by name.
	/// </summary>
	public void UpdatePassangersCount( int count )
	{
		
		passangersCount.text = count.ToString();
		passengersToNum = count;
		
		animationTimer = 0;
		StopCoroutine ("AnimatePassangers");
		
		if (passengersToNum > 0) 
		{
			StartCoroutine ("AnimatePassangers");
		} 
		else 
		{
			passangersUICount.text = "0";
		}
		
	}
	
	IEnumerator AnimatePassangers()
	{
		
		while (animationTimer <= 1.0f) 
		{
			// Interpolates from the count minus one stop's passengers up to the count. For
			// example, count 10, 3 per stop and timer 0.4 give Lerp(7, 10, 0.4) = 8.2, shown as 8.
			passangersUICount.text = Mathf.RoundToInt (Mathf.Lerp (passengersToNum - ScreenController.getInstance ().currentTruck.GetPassengersPerStop (), passengersToNum, animationTimer)).ToString ();
			animationTimer += Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
	
	public void ShowCrashIcon()
	{
		crashIcon.Show();
	}
	
	public void HideCrashIcon()
	{
		crashIcon.Hide();
	}
	
	
	public void ShowMode()
	{
		NGUITools.SetActive(modePanel,true);
	}
	
	public void HideMode(){
		NGUITools.SetActive(modePanel,false);
	}
	
	public void showRate(){
		Rate.getInstance().ratePopup.Show();
	}
	
	public void ShowPause()
	{
		GameController.getInstance().pauseGame();
		NGUITools.SetActive(pausePanel,true);
	}
	
	public void HidePause()
	{
		GameController.getInstance().unpauseGame();
		NGUITools.SetActive(pausePanel,false);
	}
	
	/// <summary>
	/// Each call starts its own two-second hide coroutine, so the light goes off two seconds after
	/// the earliest call that is still waiting.
	/// </summary>
	public void ShowRedLight()
	{
		NGUITools.SetActive(redLight,true);
		
		StartCoroutine("HideRedLight");
	}
	
	IEnumerator HideRedLight( )
	{
		yield return new WaitForSeconds(2);
		
		NGUITools.SetActive(redLight,false);
	}
	
	/// <summary>
	/// The EndPanel fills itself before the panel's tweens in group 1 play forward.
	/// </summary>
	public void ShowEndPanel(){
		NGUITools.SetActive(endPanel,true);
		endPanel.GetComponent<EndPanel>().Show();
		new UIPlayTween() {
		    tweenTarget = endPanel,
		    tweenGroup = 1
		}.Play(true);
	}
	
	public void HideEndPanel(){
		
		NGUITools.SetActive(endPanel,false);
	}
	
	public void ShowTimeLostPanel(){
		NGUITools.SetActive(lostTimePanel,true);
		lostTimePanel.GetComponent<SaveMePanel>().Init();
	}
	
	/// <summary>
	/// Both lost panels use the same SaveMePanel setup. Only which panel is shown differs.
	/// </summary>
	public void ShowCollisionLostPanel(int counter){
		NGUITools.SetActive(lostCollisionPanel,true);
		lostCollisionPanel.GetComponent<SaveMePanel>().Init();
	}
	
	public void HideLostPanel(){
		NGUITools.SetActive(lostTimePanel,false);
		NGUITools.SetActive(lostCollisionPanel,false);
	}
	
	public void ShowOnPosition()
	{
		NGUITools.SetActive(onPositionPanel,true);
	}
	
	public void HideOnPosition()
	{
		NGUITools.SetActive(onPositionPanel,false);
	}
	
	public void UpdatePassengersCount(int num)
	{
		
	}
	
	/// <summary>
	/// time is elapsed seconds. Stars 0, 1 and 2 belong to targetTime3, targetTime2 and targetTime.
	/// Each star's animation starts 2 seconds before its target, and the star is hidden once the
	/// target is reached. For example, with targetTime3 = 30, time 28 plays star 0 and time 30
	/// hides it.
	/// </summary>
	public void SetTimer(float time)
	{
		
		if(time + 2.0f >= currentLevel.targetTime3 && starAnimations[0] != null)
		{
			starAnimations[0].Play();
		}
		
		if(time >= currentLevel.targetTime3)
		{
			NGUITools.SetActive(stars[0],false);
		}
		
		if(time + 2.0f >= currentLevel.targetTime2 && starAnimations[1] != null)
		{
			starAnimations[1].Play();
		}
		
		if(time >= currentLevel.targetTime2)
		{
			NGUITools.SetActive(stars[1],false);
		}	
		
		if(time + 2.0f >= currentLevel.targetTime && starAnimations[2] != null)
		{
			starAnimations[2].Play();
		}
		
		if(time >= currentLevel.targetTime)
		{
			NGUITools.SetActive(stars[2],false);
		}			
		
		// The label counts down. With targetTime 90 and time 28, it shows 62 seconds formatted by
		// MGTools.floatToTime.
		time = currentLevel.targetTime - time;
		
		uiTimer.text = MGTools.floatToTime(time);
	}
}
