using UnityEngine;

/// <summary>
/// The catalogue of in-app items; a store product id maps to its item.
/// </summary>
public class Store : ScriptableObject
{
	public Inapp[] items;

	public Inapp GetItem(string productId)
	{
		foreach (Inapp item in items)
		{
			if (item.inappKey == productId)
			{
				return item;
			}
		}
		return null;
	}
}
