using UnityEngine;
using System;

/// <summary>
/// Logs the current time from UnbiasedTime next to copies shifted by whole days and hours.
/// </summary>
public class DateTimeTest : MonoBehaviour {
	void Start () {
		DateTime now = UnbiasedTime.Instance.Now();
		DateTime now2 = now.AddDays(1);
		DateTime now3 = now.AddHours(24);
		DateTime now4 = now.AddHours(48);
		Debug.Log("First : "+ now);
		Debug.Log("Add 1 day : "+ now2);
		Debug.Log("Add 24 Hours : "+ now3);
		Debug.Log("Add 48 Hours : "+ now4);
		// Logs the result of converting an empty string.
		Debug.Log(DateTimeExtension.ToDateTime(""));

	}
}
