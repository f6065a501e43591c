/*
 * Drives the menu camera in two modes. While an Animator plays its path, LateUpdate keeps the
 * camera aimed at target. Open3D hands control to SmoothLookAndOrbit and turns the aiming off, and
 * Close3D restarts the animation from its start.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{
	
	public Transform target;
	private SmoothLookAndOrbit orbitScript;
	private Animator anim;
	private bool is3D = false;

	//singleton
	private static MenuCamera _instance = null;

	public static MenuCamera getInstance ()
	{
		if (_instance == null) {
			// The instance is found by the object name MenuCamera on first request and then
			// cached.
			_instance = GameObject.Find ("MenuCamera").GetComponent<MenuCamera> ();
		}
		return _instance;
	}

	// Use this for initialization
	void Start ()
	{
		orbitScript = this.GetComponent<SmoothLookAndOrbit> ();
		anim = this.GetComponent<Animator> ();

		StartCamera();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Open3D ()
	{	
		orbitScript.enabled = true;
		anim.enabled = false;
		is3D = true;
	}
	
	public void Close3D ()
	{
		orbitScript.enabled = false;
		is3D = false;
		anim.enabled = true;
		anim.Play(0);
	}

	public void StopCamera ()
	{
		anim.enabled = false;
	}
	
	public void StartCamera ()
	{
		Debug.Log("StartCamera");
		anim.enabled = true;
		anim.Play(0);
	}

	
	public void LateUpdate ()
	{
		if (!is3D) {
			// Because this runs in LateUpdate, after the Animator has moved the camera, the aim
			// overrides the animated rotation.
			transform.LookAt (target);
		}
	}
}
