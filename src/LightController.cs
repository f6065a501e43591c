/*
 * Runs two groups of traffic lights against each other: Init starts set 1 on red and set 2 on
 * green, then a coroutine calls ChangeLight on every light once every lightTimer seconds.
 */
using UnityEngine;
using System.Collections;

public class LightController : MonoBehaviour {
	
	public enum LightColors {RED, GREEN, YELLOW};

	public TrafficLight[] lightSet1;
	public TrafficLight[] lightSet2;

	public float lightTimer = 5.0f;
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Init ()
	{
		// Stopping the coroutine first means a second call to Init restarts the cycle instead of
		// running two timers.
		StopCoroutine("LightTimer");
		foreach(TrafficLight light in lightSet1){
			light.Init(LightController.LightColors.RED);
		}
		foreach(TrafficLight light in lightSet2){
			light.Init(LightController.LightColors.GREEN);
		}
		StartCoroutine("LightTimer");
	}
	
	IEnumerator LightTimer (){

		while(true){
			yield return new WaitForSeconds (lightTimer);
			foreach(TrafficLight light in lightSet1){
				light.ChangeLight();
			}
			foreach(TrafficLight light in lightSet2){
				light.ChangeLight();
			}
		}
	}

	
}
