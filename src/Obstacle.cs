using UnityEngine;

/// <summary>
/// Remembers its spawn pose so it can be put back when the level restarts.
/// </summary>
public class Obstacle : MonoBehaviour
{
	public int points = 5;
	
	Vector3 tmpPosition;
	Quaternion tmpRotation;

	// Use this for initialization
	void Awake()
	{
		tmpPosition = gameObject.transform.position;
		tmpRotation = gameObject.transform.rotation;
		
		Levels.getInstance().addObstalce(this);
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void restart()
	{
		// Restores the "Obstacle" tag, which may have been changed during play. Velocity is zeroed
		// only on non-kinematic bodies.
		gameObject.tag = "Obstacle";
		gameObject.transform.position = tmpPosition;
		gameObject.transform.rotation = tmpRotation;
		if(gameObject.rigidbody && !gameObject.rigidbody.isKinematic)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
