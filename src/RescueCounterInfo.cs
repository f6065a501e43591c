/*
 * Each time it is enabled, shows the stored "rescue_items" count on this object's label, or 0 when
 * none is stored.
 */
using UnityEngine;

public class RescueCounterInfo : MonoBehaviour
{
	void OnEnable(){
		Refresh();
	}
	
	public void Refresh()
	{
		if(PlayerPrefs.HasKey("rescue_items"))
		{
			gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("rescue_items").ToString();
		}
		else{
			gameObject.GetComponent<UILabel>().text = "0";
		}
	}
}
