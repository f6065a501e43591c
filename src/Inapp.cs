/*
 * Describes one purchasable item as a Unity asset. Buy sends external items to GoogleIAB under the
 * Android key and hands internal ones, along with the item itself, to the MGPaymentSystem
 * singleton. Unlock state lives in PlayerPrefs, where the key's presence means unlocked. Unlocking
 * also writes the keys of the unlockOther items and saves.
 */
using UnityEngine;

public class Inapp : ScriptableObject {

	public string currencyCode = string.Empty;
	public enum Type { EXTERNAL, INTERNAL }; 
	public Type inappType;
	public string inapp_name;
	public string ios_key;
	public string anroid_key;
	public int coinPrice;
	public string price;
	public string formatedPrice;
	public Inapp[] unlockOther;
	public bool isUnlocked;
	private bool _unlocked;
	public bool isConsumable = false;
	
	public void Buy()
	{
		if (inappType == Type.EXTERNAL)
			GoogleIAB.purchaseProduct (inappKey);
		else
			MGPaymentSystem.getInstance().internalPurchase(this);
	}
	
	public void Consume()
	{
		Debug.Log("Consume" + inappKey);
		GoogleIAB.consumeProduct (inappKey);
		
	}
	
	/// <summary>
	/// The same anroid_key is returned whatever the platform.
	/// </summary>
	public string inappKey
	{
		get
		{
			return anroid_key;
		}
	}
	
	public bool storeUnlocked
	{
		get
		{
			// An empty key counts as unlocked; otherwise only the key's presence matters, not the
			// stored int.
			if (inappKey != string.Empty)
			{
				if (PlayerPrefs.HasKey(inappKey))
				{
					return true;
				}
				else return false;
			}
			else return true;
		}
		set
		{
			// Assigning false does nothing, so no key is ever deleted here; the cascade reaches
			// only the direct unlockOther items, not their own lists.
			if (value == true)
			{
				if (unlockOther.Length > 0)
				{
					foreach (Inapp otherInapp in unlockOther)
					{
						PlayerPrefs.SetInt(otherInapp.inappKey, 1);
					}
				}
				PlayerPrefs.SetInt(inappKey, 1);
				PlayerPrefs.Save();
			}
		}
	}
	
	public bool unlocked
	{
		get
		{
			// _unlocked is recomputed from PlayerPrefs on each read, so a cached value never goes
			// stale.
			if (inappKey != string.Empty)
			{
				if (PlayerPrefs.HasKey(inappKey))
				{
					_unlocked = true;
				}
				else 
				{
					_unlocked = false;
				}
			}
			else 
			{
				_unlocked = true;
			}
			return _unlocked;
		}
		set
		{
			if (value == true)
			{
				if (unlockOther.Length > 0)
				{
					foreach (Inapp otherInapp in unlockOther)
					{
						PlayerPrefs.SetInt(otherInapp.inappKey, 1);
					}
				}
				PlayerPrefs.SetInt(inappKey, 1);
				PlayerPrefs.Save();
			}
		}
	}

}
