// Stand-in for the Tenjin attribution SDK (Tenjin): prints what it is asked as `[tenjin] …`.
using UnityEngine;

public class Tenjin
{
	string apiKey;

	public static Tenjin getInstance(string apiKey)
	{
		Debug.Log("[tenjin] getInstance " + apiKey);
		return new Tenjin { apiKey = apiKey };
	}

	public void Connect()
	{
		Debug.Log("[tenjin] Connect " + apiKey);
	}
}
