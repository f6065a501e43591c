/*
 * Static helpers: clock-style time formatting, a recursive factorial and running sum, and an
 * in-place list shuffle.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGTools : MonoBehaviour {
	
	/// <summary>
	/// Rounds the seconds modulo 60, derives minutes from the rest, and clamps 60 seconds to 59.
	/// For example, 125.4 gives "00:02:05". The hours field is always "00".
	/// </summary>
	public static string floatToTime(float time) {
		string sec = string.Empty;
		string min = string.Empty;
		int secInt = ((int) Mathf.Round (time % 60));
		int minInt = ((int) Mathf.Round((time - secInt) / 60));
		
		if (secInt == 60) {
			secInt = 59;
		}
		
		if (secInt <= 9) {
			sec = "0" + secInt.ToString();
		} else {
			sec = secInt.ToString();
		}
		
		if (minInt <= 9) {
			min = "0" + minInt.ToString();
		} else {
			min = minInt.ToString();
		}
		
		return "00:" + min + ":" + sec;
	}
	
	public static long Factorial(long number)
	{
		if(number <= 1)
		   return 1;
		else
			return (number * Factorial(number - 1));
	}
	
	public static long LinearSum(long number)
	{
		if(number <= 1)
			return 1;
		else
			return (number + LinearSum(number - 1));
	}

	// One generator for every shuffle, so calls in quick succession give different orders.
	private static System.Random rng = new System.Random();
	
	/// <summary>
	/// Walks n down from the end and swaps each slot with a random slot at or before it. The list
	/// is changed in place and returned.
	/// </summary>
	public static List<T> Shuffle<T>(List<T> list)
	{
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = rng.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
		return list;
	}
}
