/*
 * Collects the LightController components under this object at Start and calls Init on each one in
 * Restart. One scene instance is found by object name and cached.
 */
using UnityEngine;

public class LightsManager : MonoBehaviour
{
	
	public LightController[] lights;

	private static LightsManager _instance = null;
	
	public static LightsManager getInstance( )
	{
		
		if(_instance == null && GameObject.Find("LightsManager"))
		{
			_instance = GameObject.Find("LightsManager").GetComponent<LightsManager>( );
		}
		
		return _instance;
	}
	
	// Use this for initialization
	void Start( )
	{
		lights = GetComponentsInChildren<LightController>( );
	}

	public void Restart()
	{
		foreach(LightController lightCtrl in lights)
		{
			lightCtrl.Init();
		}
	}
}
