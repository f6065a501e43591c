using UnityEngine;

/// <summary>
/// Keeps the camera behind its target and looking at it.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public float distance = 12.0f;
	public float height = 5.0f;

	private Transform target;

	public void Init(GameObject targetObject)
	{
		target = targetObject.transform;
		LateUpdate();
	}

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
