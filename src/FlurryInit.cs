using UnityEngine;

public class FlurryInit : MonoBehaviour {

	/// <summary>
	/// These per-platform keys are set in the inspector. This component does not read them.
	/// </summary>
	public string iosKey = string.Empty;
	public string androidKey = string.Empty;

	// Use this for initialization
	void Awake () {

	}	
}
