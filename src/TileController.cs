using UnityEngine;

/// <summary>
/// Holds a Controllers reference for other scripts to read.
/// </summary>
public class TileController : MonoBehaviour
{
	
	public Controllers ctrl;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
