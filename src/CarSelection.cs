/*
 * Drives the vehicle picker screen. SelectTruck shows the one truck model whose GameObject name
 * matches, records the matching SingleTruck as ScreenController's currentTruck, and swaps in that
 * truck's lightmap. It then shows either the play button or an unlock button bound to the truck's
 * Inapp. ShowNext and ShowPrev step the index current and select by name, while Buy and
 * purchaseSuccessful act on trucksObjects[current]. Every selection ends by refreshing
 * upgradeList, which reads the currentTruck set just before.
 */
using UnityEngine;

[System.Serializable]
public class CarSelection : MonoBehaviour 
{
	public UpgradeList upgradeList;
	public GameObject playButton;
	public BuyButton unlockButton;
	public UILabel vehicleName;
	/// <summary>
	/// trucks and trucksObjects run in parallel: the switch in SelectTruck maps Vehicle_1 to
	/// Vehicle_5 onto trucksObjects[0] to [4], and ShowNext and ShowPrev pick names from trucks by
	/// index.
	/// </summary>
	public GameObject[] trucks;
	public SingleTruck[] trucksObjects;
	/// <summary>
	/// Holds the name passed to the last SelectTruck call, which Refresh replays. While it is still
	/// empty, no case matches and every truck is hidden.
	/// </summary>
	private string lastSelected = string.Empty;
	
	/// <summary>
	/// Index into trucks and trucksObjects. Only ShowNext and ShowPrev change it, and it starts at
	/// 0, which matches the Vehicle_1 chosen in Start.
	/// </summary>
	private int current;

	// Use this for initialization
	void Start () 
	{
		SelectTruck("Vehicle_1");
	}
	
	// Update is called once per frame
	void Update () 
	{		
	
	}
	
	/// <summary>
	/// Re-runs the last selection so the buttons reflect a changed unlock state, for example after
	/// purchaseSuccessful.
	/// </summary>
	public void Refresh()
	{
		SelectTruck(lastSelected);
	}
	
	public void SelectTruck(string name)
	{
		lastSelected = name;
		// Only the GameObjects whose name equals the argument stay active; an unknown name hides
		// them all.
		foreach (GameObject go in trucks)
		{
			if (go.name == name)
			{
				NGUITools.SetActive(go, true);
			}
			else
			{
				NGUITools.SetActive(go, false);
			}
		}

		// Builds a single-entry lightmap array. Each case fills its far texture from
		// Resources/Lightmap/<vehicle name> and installs it as the scene's only lightmap.
		LightmapData[] lightmapDatas = new LightmapData[1];
		lightmapDatas[0] = new LightmapData();

		switch (name)
		{
			// The first vehicle has no unlock check, so play is always shown for it.
			case "Vehicle_1":
				ScreenController.getInstance().currentTruck = trucksObjects[0];
						lightmapDatas[0].lightmapFar = Resources.Load("Lightmap/Vehicle_1", typeof(Texture2D)) as Texture2D;
		LightmapSettings.lightmaps = lightmapDatas;
				NGUITools.SetActive(playButton, true);
				NGUITools.SetActive(unlockButton.gameObject, false);
		
				vehicleName.text = trucksObjects[0].vehicletName;
				break;
			
			case "Vehicle_2":
				
				ScreenController.getInstance().currentTruck = trucksObjects[1];
						lightmapDatas[0].lightmapFar = Resources.Load("Lightmap/Vehicle_2", typeof(Texture2D)) as Texture2D;
		LightmapSettings.lightmaps = lightmapDatas;
				// For a locked vehicle, the shared unlockButton replaces the play button and is
				// pointed at this truck's Inapp before UpdateButton redraws it.
				if (trucksObjects[1].inapp.storeUnlocked)
				{
					NGUITools.SetActive(playButton, true);
					NGUITools.SetActive(unlockButton.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(playButton, false);
					NGUITools.SetActive(unlockButton.gameObject, true);
					unlockButton.inapp = trucksObjects[1].inapp;
					unlockButton.UpdateButton();
				}
				
				vehicleName.text = trucksObjects[1].vehicletName;
				
				break;
				
			case "Vehicle_3":
				
				ScreenController.getInstance().currentTruck = trucksObjects[2];
						lightmapDatas[0].lightmapFar = Resources.Load("Lightmap/Vehicle_3", typeof(Texture2D)) as Texture2D;
		LightmapSettings.lightmaps = lightmapDatas;
				if (trucksObjects[2].inapp.storeUnlocked)
				{
					NGUITools.SetActive(playButton, true);
					NGUITools.SetActive(unlockButton.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(playButton, false);
					NGUITools.SetActive(unlockButton.gameObject, true);
					unlockButton.inapp = trucksObjects[2].inapp;
					unlockButton.UpdateButton();
				}
				
				vehicleName.text = trucksObjects[2].vehicletName;
				
				break;
			
			case "Vehicle_4":
				
				ScreenController.getInstance().currentTruck = trucksObjects[3];
						lightmapDatas[0].lightmapFar = Resources.Load("Lightmap/Vehicle_4", typeof(Texture2D)) as Texture2D;
		LightmapSettings.lightmaps = lightmapDatas;
				if (trucksObjects[3].inapp.storeUnlocked)
				{
					NGUITools.SetActive(playButton, true);
					NGUITools.SetActive(unlockButton.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(playButton, false);
					NGUITools.SetActive(unlockButton.gameObject, true);
					unlockButton.inapp = trucksObjects[3].inapp;
					unlockButton.UpdateButton();
				}
				
				vehicleName.text = trucksObjects[3].vehicletName;
				
				break;
			
			case "Vehicle_5":
				
				ScreenController.getInstance().currentTruck = trucksObjects[4];
						lightmapDatas[0].lightmapFar = Resources.Load("Lightmap/Vehicle_5", typeof(Texture2D)) as Texture2D;
		LightmapSettings.lightmaps = lightmapDatas;
				if (trucksObjects[4].inapp.storeUnlocked)
				{
					NGUITools.SetActive(playButton, true);
					NGUITools.SetActive(unlockButton.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(playButton, false);
					NGUITools.SetActive(unlockButton.gameObject, true);
					unlockButton.inapp = trucksObjects[4].inapp;
					unlockButton.UpdateButton();
				}
				
				vehicleName.text = trucksObjects[4].vehicletName;
				
				break;
		}
		
		// Runs after currentTruck is assigned, because the upgrade rows read their levels from it.
		// For an unmatched name it redraws the previous truck.
		upgradeList.Refresh();
	}
	
	/// <summary>
	/// Steps forward and wraps at trucks.Length; for example, with five trucks, current 4 becomes 5
	/// and wraps to 0.
	/// </summary>
	public void ShowNext()
	{
		current++;
		
		if (current >= trucks.Length)
			current = 0;
		
		SelectTruck(trucks[current].name);	
	}
	
	/// <summary>
	/// Steps back; from 0 the index becomes -1 and is then set to 4, which selects trucks[4].
	/// </summary>
	public void ShowPrev()
	{
		current--;
		
		if (current < 0)
			current = 4;
		
		Debug.Log(current);
		SelectTruck(trucks[current].name);	
	}
	
	/* Unlock popup */
	
	public void Buy()
	{
		// Starts a purchase of the truck at index current, passing this GameObject and a modifier
		// of 1.0.
		MGPaymentSystem.getInstance().buyItem(trucksObjects[current].inapp, gameObject, 1.0f);
	}
	
	public void purchaseSuccessful()
	{
		// Marks the truck unlocked and replays the last selection.
		trucksObjects[current].unlocked = true;
		Refresh();
	}
	
	public void purchaseFailed()
	{
		
	}
}
