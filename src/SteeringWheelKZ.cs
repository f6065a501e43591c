/*
 * Turns a drag on an on-screen wheel into a steering value for the vehicle's MobileCarController.
 * While pressed, it takes the touch whose current object has this object's name and measures the
 * angle from straight down to the direction between the wheel and the touch ray's origin. It adds
 * the change since the last frame to wheelAngle, clamped to plus or minus maximumAngle. When
 * released, the wheel returns toward zero at wheelFreeSpeed degrees per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class SteeringWheelKZ : MonoBehaviour
{
	
	Camera cam;
	Vector3 pos;
	
	public MobileCarController truck;
	public bool firstClick = true;
	
	public float maxTurnAngle = 20;
	
	bool isDrag = false;
	
	float lastAngle = 0;
	
	float sumAngle = 0;
	
	float rightAngle = 0;
	
	int wheelDir = 0;
	
	public float wheelAngle = 0;
	public float wheelTempAngle = 0;
	
	//maximal angle for steering wheel
	public float maximumAngle = 700.0f;
	public float wheelFreeSpeed = 200.0f;
	
	// Use this for initialization
	void Start ()
	{
		truck = GameController.getInstance().currentVehicle.engine.GetComponent<MobileCarController>();
	}
	
	void OnPress(bool isDown)
	{
		isDrag = isDown;
		firstClick = isDrag;
		
		Debug.Log ("ONPRESS : " + isDown);
	}
	
	void Update()
	{
		if (isDrag) 
		{
			
			Vector3 spos = Vector3.zero;
			
			foreach ( KeyValuePair<int, UICamera.MouseOrTouch> pair in UICamera.mTouches )
			{
				if (pair.Value.current !=null && pair.Value.current.name == this.gameObject.name)
				{
					spos = new Vector3(pair.Value.pos.x, pair.Value.pos.y, 0);
				}
			}	
			
			
			Debug.Log ( spos );
			
			if(UICamera.Raycast(spos))
			{
				
				Ray r = UICamera.currentRay;
				
				Vector3 dir = (transform.position - r.origin).normalized;
				
				// The first frame after a press only records the starting angle, so the wheel does
				// not jump to where the finger landed.
				if(firstClick)
				{
					firstClick = false;
					wheelTempAngle = Vector3.Angle(new Vector3(0,-1,0), dir);
				}
				
				float angle = Vector3.Angle(new Vector3(0,-1,0), dir);
				
				Debug.Log ( dir );
				Debug.Log (angle);
				Debug.Log ( Vector2.Distance( r.origin, transform.position ) );
				// Touches within 0.2 units of the centre do not turn the wheel, but the reference
				// angle is still updated below.
				if(Vector2.Distance( r.origin, transform.position ) > 0.2)
				{
					// The sign depends on the side: a ray origin to the right of the wheel centre
					// subtracts the change, and one to the left adds it.
					if((transform.position - r.origin).x < 0)
					{
						wheelAngle-= angle - wheelTempAngle;
					}
					else
					{
						wheelAngle+= angle - wheelTempAngle;
					}
					
				}
				
				if (wheelAngle > maximumAngle) {
					wheelAngle = maximumAngle;
				} else if (wheelAngle < -maximumAngle) {
					wheelAngle = -maximumAngle;
				}
				
				wheelTempAngle = angle;
				
				Debug.Log (wheelAngle);
				transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
				
				
			}
		} else {
			truck.unsetSteerRight();
			truck.unsetSteerLeft();
			
			//smoothly back to 0
			if (!Mathf.Approximately(0, wheelAngle)) {
				
				float angle = wheelFreeSpeed * Time.deltaTime;
				
				// With speed 200 and a 0.02 s frame the step is 4 degrees. An angle of 3 snaps to
				// 0, and -50 becomes -46.
				if (Mathf.Abs(angle) > Mathf.Abs(wheelAngle)) {
					wheelAngle = 0;
				} else if (wheelAngle > 0) {
					wheelAngle -= angle;
				} else {
					wheelAngle += angle;
				}
				
				transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
			}
			
			
			
		}
		
		// The value is scaled to -1..1 with the sign flipped. For example, wheelAngle 350 with
		// maximum 700 gives -0.5.
		truck.setSteerValue(-wheelAngle/maximumAngle); 
	}
}
