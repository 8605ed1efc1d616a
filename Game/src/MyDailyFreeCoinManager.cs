/*
 * Runs the daily free-coin popup. Each time it is enabled it plays the daily coin sound. Start
 * fills the label once with the per-day amount, and the close button plays a click and returns to
 * the previous screen.
 */
using UnityEngine;

public class MyDailyFreeCoinManager : MonoBehaviour
{
	
	public UILabel LabelFreeCoin;
	public GameObject CloseButton;
	private bool clickDisabled;

	#region MonoBehaviour functions
	void Awake()
	{
		clickDisabled = true;
		UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
		clickDisabled = false;
	}

	void OnEnable()
	{
		clickDisabled = false;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundDailyFreeCoin();
	}
	void Start () 
	{
		// The label always shows the constant daily amount with a plus sign, not the player's coin
		// total.
		LabelFreeCoin.text = "+" + MyGameConstants.COIN_FREE_PER_DAY.ToString();
	}
	#endregion

	#region button functions
	private void CloseButtonOnClick(GameObject receivedGO)
	{
		clickDisabled = true;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	#endregion
}
