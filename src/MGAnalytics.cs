/*
 * Sends analytics two ways. Sessions, screens and category events go to Google Analytics through a
 * GoogleAnalyticsV3 component on the same object. Custom events go out as HTTP GET query strings
 * built from an event type and string parameters. Init must run before any EVENTTYPE LogEvent,
 * because those copy the UID gathered there, and SendData reads the config's id. The object
 * survives scene loads, and getInstance finds it by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MGAnalytics : MonoBehaviour {
	public enum EVENTTYPE
	{
		INIT,
		CLICK,
		ADCLICK,
		PURCHASE
	}
	
	public Store store;
	private MGAdsConfig mgConfig;
	private GoogleAnalyticsV3 googleAnalytics;
	private Dictionary<string, string> parameters;
	
	/// <summary>
	/// Snapshots device identity and hardware figures as strings once, at construction. getInfo
	/// returns that same dictionary, not a copy.
	/// </summary>
	private class MGSystemInfo
	{
		private Dictionary<string, string> parameters;
		public MGSystemInfo () {
			parameters = new Dictionary<string, string> ();
			Debug.Log (SystemInfo.deviceModel);
			Debug.Log (SystemInfo.graphicsDeviceName);
			Debug.Log (SystemInfo.operatingSystem);
			
			parameters ["UID"] = SystemInfo.deviceUniqueIdentifier;
			parameters ["device"] = SystemInfo.deviceModel;
			parameters ["graphics"] = SystemInfo.graphicsDeviceName;
			parameters ["graphicsRam"] = SystemInfo.graphicsMemorySize.ToString ();
			parameters ["os"] = SystemInfo.operatingSystem;
			parameters ["ram"] = SystemInfo.systemMemorySize.ToString ();
		}
		
		public Dictionary<string, string> getInfo () {
			return parameters;
		}
	}
	
	private static MGAnalytics _instance = null;
	
	// Use this for initialization
	void Awake () {
		GameObject.DontDestroyOnLoad (gameObject);
		// The rename is what lets getInstance find this object with GameObject.Find.
		gameObject.name = "MGAnalytics";
		if (googleAnalytics == null) {
			googleAnalytics = gameObject.GetComponent<GoogleAnalyticsV3> ();
		}
		
		// Awake needs a GoogleAnalyticsV3 component on this object. The session it starts runs
		// until OnDisable stops it.
		googleAnalytics.StartSession ();
	}
	
	void Start () {	}
	
	void OnEnable () {}
	
	void OnDisable () {
		googleAnalytics.StopSession ();
	}
	
	void OnLevelWasLoaded () {
		googleAnalytics.LogScreen (Application.loadedLevelName);
	}
	
	public static MGAnalytics getInstance () {
		if (_instance == null)	
			_instance = GameObject.Find ("MGAnalytics").GetComponent <MGAnalytics> ();
		return _instance;
	}
	
	public void Init (MGAdsConfig config) {
		mgConfig = config;
		parameters = new MGSystemInfo ().getInfo ();
		StartCoroutine (SendData (MGAnalytics.EVENTTYPE.INIT, parameters));
	}
	
	public void LogEvent (string eventName, bool isTimed) {
		
	}
	
	public void LogEvent (string eventName, string eventAction, string eventLabel, long value) {
		googleAnalytics.LogEvent (eventName, eventAction, eventLabel, value);
	}
	
	public void LogEvent (MGAnalytics.EVENTTYPE eventType) {
		Dictionary<string, string> param = new Dictionary<string,string> ();
		param ["UID"] = parameters ["UID"];
		StartCoroutine (SendData (eventType, param));
	}
	
	/// <summary>
	/// Writes UID into the caller's own dictionary, so the caller sees the change and any UID it
	/// had set is overwritten.
	/// </summary>
	public void LogEvent (MGAnalytics.EVENTTYPE eventType, Dictionary<string, string> param) {
		param ["UID"] = parameters ["UID"];
		StartCoroutine (SendData (eventType, param));
	}
	
	public void LogItem () {
		
	}
	
	public void EventWithParameters (string eventName, Dictionary<string, string> parameters, bool isTimed) {
		
	}
	
	public void EndTimedEvent (string eventName) {
		
	}
	
	/// <summary>
	/// Appends the event name and then each pair as "&amp;key=value", replaces spaces with "+", and
	/// prefixes the config id, version 1 and the current Time.time. For example, INIT with os
	/// "Android OS" adds "&amp;event=INIT&amp;os=Android+OS". Replies and errors are only logged,
	/// and nothing is retried.
	/// </summary>
	private IEnumerator SendData (MGAnalytics.EVENTTYPE eventType, Dictionary<string, string> parameters) {
		string paramStr = string.Empty;
		
		paramStr += "&event=" + eventType.ToString ();
		
		foreach (KeyValuePair<string, string> kvp in parameters) {
			paramStr += "&" + kvp.Key + "=" + kvp.Value;
		}
		
		paramStr = paramStr.Replace (" ", "+");
		
		WWW www = new WWW ("http://ads.example/apps/event/?id=" + mgConfig.xmlId + "&v=1&t=" + Time.time + paramStr);
		yield return www;
		
		if (www.error != null) {
			Debug.LogError (www.error);
		} else {
			Debug.Log (www.text);
		}
	}

	public static void purchaseSuccessful(GooglePurchase transaction)
	{
	}
}
