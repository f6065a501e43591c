using UnityEngine;

/// <summary>
/// An AI car: drives forward at speed until stopped; Restart puts it back at its start, driving.
/// </summary>
public class MGAIController : MonoBehaviour
{
	public float speed = 5.0f;
	public bool stopped = false;

	private Vector3 startPosition;
	private Quaternion startRotation;

	void Awake()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	void Update()
	{
		if (!stopped)
		{
			transform.position += transform.forward * speed * Time.deltaTime;
		}
	}

	public void Stop()
	{
		stopped = true;
	}

	public void Restart()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
		stopped = false;
	}
}
