/*
 * Pushes back against the body's motion on every physics step with air drag that grows with the
 * square of speed, using the air density from CarDynamics.
 */
using UnityEngine;

/// <summary>
/// Control aerodynamic drag force on rigidbody vehicle. 
/// </summary>

public class AerodynamicResistance : MonoBehaviour
{
	public float dragForce;
	
	private Rigidbody body;
	private CarDynamics cardynamics;
	
	public float Cx = 0.3f;
	public float Area = 1.858f;
	
	void Start()
	{
		body = rigidbody;
		cardynamics = GetComponent<CarDynamics>();
	}
	
	void FixedUpdate()
	{
		// Any speed below about 0.03 per second counts as stopped, so there is no drag.
		if(body.velocity.sqrMagnitude <= 0.001f)
			dragForce = 0;
		else
			dragForce = ( 0.5f * Cx * Area * cardynamics.airDensity * body.velocity.sqrMagnitude );

		body.AddForce(-dragForce * body.velocity.normalized);
	}
}
