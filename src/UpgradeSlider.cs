/*
 * Animates a bar that shows an upgrade level against the truck's cap. Refresh sizes the cap bar to
 * unavaiableLevel tenths of sliderWidth and picks a target width for the filled bar from
 * levelSizes. It then restarts Animate, which grows the bar and counts the label up over about
 * twenty frames.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class UpgradeSlider : MonoBehaviour 
{
	public enum SliderType { RANGE, VALUE };
	public SliderType type;
	
	[HideInInspector]
	public string param = "km/h";
	
	[HideInInspector]
	public int unavaiableLevel = 6;
	
	public int sliderWidth;
	public UI2DSprite unavaiableSlider;
	public UI2DSprite avaiableSlider;
	
	public UILabel value;
	public UILabel valueParam;
	
	public int levelValue;
	public int rangeMin, rangeMax;
	
	public int avaiableLevel;
	
	private int desiredWidth;
	private int startWidth;
		
	private float animTimer = 0.0f;
	
	/// <summary>
	/// Indexed by avaiableLevel, so that value must be 0 to 4.
	/// </summary>
	private float[] levelSizes = new float[] {10.0f, 5.0f, 3.0f, 1.5f, 1.0f};
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void Refresh()
	{
		animTimer = 0;
		float singleLength = sliderWidth/10.0f;
		float unavaiableSliderLength = singleLength * unavaiableLevel;
		unavaiableSlider.width = (int)unavaiableSliderLength;
		// This leaves singleLength equal to the cap bar's length. For example, sliderWidth 200
		// with a cap of 6 gives 120, so level 2 targets 120/3 = 40 and level 0 targets 120/6.5,
		// about 18.
		singleLength -= singleLength-unavaiableSliderLength;
		
		desiredWidth = (int)(singleLength/levelSizes[avaiableLevel]);
		
		if (avaiableLevel == 0)
		{
			desiredWidth = (int)(singleLength/(levelSizes[1]*1.3f));
		}
		else
		{
		  desiredWidth = (int)(singleLength/levelSizes[avaiableLevel]);
		}
		    		
		StopCoroutine("Animate");
		StartCoroutine("Animate");
		valueParam.text = param;
	}
	
	IEnumerator Animate()
	{
		  while (desiredWidth != avaiableSlider.width)
		  {
			yield return new WaitForEndOfFrame();
			// Each frame adds 0.05, so the Lerp reaches desiredWidth after 20 frames. startWidth
			// only moves when the target is reached.
			animTimer += 0.05f;
			avaiableSlider.width = (int)Mathf.Lerp(startWidth, desiredWidth, animTimer);
			if (type == SliderType.RANGE)
			{
			value.text = Mathf.Round(Mathf.Lerp(rangeMin, rangeMax, (float)avaiableSlider.width/sliderWidth)).ToString();
				 if (desiredWidth == avaiableSlider.width)
				 {
					startWidth = avaiableSlider.width;
				 }
			}
			else
			{
				value.text = Mathf.Round(Mathf.Lerp(rangeMin, levelValue, animTimer)).ToString();
				if (desiredWidth == avaiableSlider.width)
				{
					startWidth = avaiableSlider.width;
					value.text = levelValue.ToString();
				}
			}
		  }
	}
}
