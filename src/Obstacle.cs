/*
 * Records the object's start position and rotation in Awake and registers with the Levels
 * instance. restart then puts back the pose, sets the tag to "Obstacle" and, for a non-kinematic
 * rigidbody, zeroes both velocities.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public int points = 5;
	
	Vector3 startPosition;
	Quaternion startRotation;

	// Use this for initialization
	void Awake()
	{
		startPosition = gameObject.transform.position;
		startRotation = gameObject.transform.rotation;
		
		// The Levels object must already exist in the scene when this Awake runs.
		Levels.getInstance().addObstacle(this);
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void restart()
	{
		gameObject.tag = "Obstacle";
		gameObject.transform.position = startPosition;
		gameObject.transform.rotation = startRotation;
		if(gameObject.rigidbody && !gameObject.rigidbody.isKinematic)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
