using UnityEngine;

/// <summary>
/// Two-position forward/reverse lever. While enabled it owns the vehicle's direction, with
/// autoReverse off.
/// </summary>
public class GearShift : MonoBehaviour
{
	
	
	public GameObject handle;
	
	private bool isAnimating;
	private float animationTime;
	private bool isForward = true;
	
	private Drivetrain truckScript;
	
	private MobileCarController ctrl;

	void Start()
	{
	}
	
	/// <summary>
	/// On every enable the lever is set forward, with no animation running, the handle is placed at
	/// the forward position (y = 23) and the vehicle is set forward. This keeps the visual and the
	/// actual direction matched.
	/// </summary>
	void OnEnable()
	{
		handle.transform.localPosition = new Vector3(handle.transform.localPosition.x, 23.0f,handle.transform.localPosition.z);
		isForward = true;
		isAnimating = false;
		animationTime = 0;
	
		truckScript = GameController.getInstance().currentVehicle.engine.GetComponent<Drivetrain>();
		ctrl = GameController.getInstance().currentVehicle.engine.GetComponent<MobileCarController>();
		
		truckScript.autoReverse = false;
		ctrl.setDirection(true);
		
	}
	
	/// <summary>
	/// Gives direction control back to the drivetrain's autoReverse when the lever is hidden.
	/// </summary>
	void OnDisable()
	{
		truckScript.autoReverse = true;
		ctrl.setDirection(true);
	}
	
	// Update is called once per frame
	void Update()
	{
		
		if(isAnimating)
		{
			animationTime += Time.deltaTime;
			if(isForward)
			{
				// Lerp at 5x speed completes in 0.2 s, which matches the stop threshold below.
				// setDirection is re-sent every frame of the animation.
				handle.transform.localPosition = new Vector3(handle.transform.localPosition.x, Mathf.Lerp(-23,23,animationTime * 5),handle.transform.localPosition.z);
				
				ctrl.setDirection(true);
				
			}
			else
			{
				handle.transform.localPosition = new Vector3(handle.transform.localPosition.x, Mathf.Lerp(23,-23,animationTime * 5),handle.transform.localPosition.z);
				
				ctrl.setDirection(false);
				
			}
			
			if(animationTime > 0.2f)
			{
				isAnimating = false;
				animationTime = 0;
				
			}
		}
	}
	
	public void Reset()
	{
		isForward = true;
		isAnimating = false;
		ctrl.setDirection(true);
		
		
		handle.transform.localPosition = new Vector3(handle.transform.localPosition.x, 23.0f,handle.transform.localPosition.z);
	}
	
	/// <summary>
	/// Presses that arrive during the 0.2 s animation are ignored, so one press flips the direction
	/// exactly once.
	/// </summary>
	private void OnPress(bool isPressed)
	{
		if(isPressed && !isAnimating)
		{
			isForward = !isForward;
			isAnimating = true;
		}
	}

}
