// Stand-in for the ad service that the game shows its ads through: it shows nothing, and only logs
// and counts each ad asked for.
using UnityEngine;

public static class AdService
{
	public static int asked;

	public static void Show()
	{
		asked++;
		Debug.Log("Ad asked for (" + asked + ")");
	}
}
