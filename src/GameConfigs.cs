using UnityEngine;

/// <summary>
/// The game's settings object, reached through mee. The level-complete and level-failed pages ask
/// it for an ad.
/// </summary>
public class GameConfigs : MonoBehaviour
{
	public static GameConfigs mee;

	void Awake()
	{
		mee = this;
	}

	public void ShowAd()
	{
		AdService.Show();
	}
}
