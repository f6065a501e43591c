/*
 * Hides its own GameObject in Awake when type is ISTORE; when type is GOOGLE it leaves the object
 * as it is.
 */
using UnityEngine;

public class ItunesStoreLabel : MonoBehaviour 
{
	public enum StoreType { GOOGLE, ISTORE }
	public StoreType type;
	

	void Awake()
	{
		switch (type)
		{
		case StoreType.GOOGLE:
			break;
		case StoreType.ISTORE:
			NGUITools.SetActive(gameObject, false);
			break;
		}
	}
}
