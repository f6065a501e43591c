using UnityEngine;
using System.Collections;

/// <summary>
/// Shows its icon on a crash and hides it again after showTime seconds.
/// </summary>
public class CrashIcon : MonoBehaviour
{
	public GameObject icon;
	public float showTime = 1.5f;

	public void Show()
	{
		NGUITools.SetActive(icon, true);
		StopCoroutine("HideLater");
		StartCoroutine("HideLater");
	}

	public void Hide()
	{
		StopCoroutine("HideLater");
		NGUITools.SetActive(icon, false);
	}

	IEnumerator HideLater()
	{
		yield return new WaitForSeconds(showTime);
		NGUITools.SetActive(icon, false);
	}
}
