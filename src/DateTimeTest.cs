/*
 * Logs an UnbiasedTime reading, that time moved ahead by one day, 24 hours and 48 hours, and what
 * DateTimeExtension.ToDateTime returns.
 */
using UnityEngine;
using System;

public class DateTimeTest : MonoBehaviour {
	void Start () {
		DateTime now = UnbiasedTime.Instance.Now();
		// The one-day and 24-hour results are logged side by side so they can be compared.
		DateTime oneDayLater = now.AddDays(1);
		DateTime twentyFourHoursLater = now.AddHours(24);
		DateTime fortyEightHoursLater = now.AddHours(48);
		Debug.Log("First : "+ now);
		Debug.Log("Add 1 day : "+ oneDayLater);
		Debug.Log("Add 24 Hours : "+ twentyFourHoursLater);
		Debug.Log("Add 48 Hours : "+ fortyEightHoursLater);
		Debug.Log(DateTimeExtension.ToDateTime(""));

	}
}
