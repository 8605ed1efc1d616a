using UnityEngine;

/// <summary>
/// Plays AdColony's rewarded video; the reward credits coins and a missing video hands over to the
/// next network.
/// </summary>
public class MyAdColonyManager : MonoBehaviour
{
	public MyVideoAdManager VideoAdManager;

	private bool isConfigured = false;

	public void Initialize ()
	{
		// MyVideoAdManager calls this before every play; AdColony is configured and the reward
		// callback subscribed only once (again after OnDisable has unsubscribed it).
		if (isConfigured)
		{
			return;
		}

		AdColony.Configure(MyGameConstants.ADCOLONY_CLIENT_OPTIONS, MyGameConstants.ADCOLONY_APPID, MyGameConstants.ADCOLONY_ZONEID);
		AdColony.OnV4VCResult += OnV4VCResult;

		isConfigured = true;
	}

	public void PlayVideo ()
	{
		if (AdColony.IsV4VCAvailable(MyGameConstants.ADCOLONY_ZONEID))
		{
			AdColony.ShowV4VC(false, MyGameConstants.ADCOLONY_ZONEID);
		}
		else
		{
			VideoAdManager.ShowVideo_TryAnother();
		}
	}

	void OnDisable ()
	{
		AdColony.OnV4VCResult -= OnV4VCResult;
		isConfigured = false;
	}

	#region events
	private void OnV4VCResult (bool success, string name, int amount)
	{
		if (success)
		{
			VideoAdManager.giveCoinsForPlayingVideo();
		}
	}
	#endregion
}
