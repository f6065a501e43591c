using UnityEngine;

/// <summary>
/// Shows the price of its in-app item: coinPrice times priceModification for an internal item, the
/// store price for an external one.
/// </summary>
public class BuyButton : MonoBehaviour
{
	public Inapp inapp;
	public float priceModification = 1.0f;
	public UILabel priceLabel;

	public void UpdateButton()
	{
		if (inapp == null || priceLabel == null)
		{
			return;
		}

		if (inapp.inappType == Inapp.Type.INTERNAL)
		{
			priceLabel.text = ((int)(inapp.coinPrice * priceModification)).ToString();
		}
		else
		{
			priceLabel.text = inapp.formatedPrice != string.Empty ? inapp.formatedPrice : inapp.price;
		}
	}
}
