using UnityEngine;

/// <summary>
/// The preGame scene's loader.
/// </summary>
public class LoadGame : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel("Game");
	}
}
