/*
 * Logs the name of any object that enters its trigger or collides with it.
 */
using UnityEngine;

public class NPCCollider : MonoBehaviour
{
	
	
	void OnTriggerEnter(Collider col)
	{
		
		Debug.Log(col.gameObject.name);
	}
	
	void OnCollisionEnter(Collision col)
	{
		
		Debug.Log(col.gameObject.name);
		
	}
}
