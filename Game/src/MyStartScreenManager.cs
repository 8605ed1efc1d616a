/*
 * Drives the start screen: Awake binds each button's click to a handler, and Start applies the
 * saved sound setting and then grants the daily free coins, opening a dialog when it does. Most
 * handlers play the click sound and ask the GameManager object's MyScreensLoader to open a screen
 * or dialog, finding both managers by name on each click. The two sound buttons are kept mutually
 * exclusive, so only the one matching the current state is active.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MyStartScreenManager : MonoBehaviour 
{
	public GameObject ContinueButton;
	public GameObject StartButton;
	public GameObject CoinShopButton;
	public GameObject SoundOnButton;
	public GameObject SoundOffButton;
	public GameObject SelectLanguageButton;
	public GameObject MoreGamesButton;
	public GameObject HelpButton;

	// Use this for initialization
	void Awake () 
	{
		UIEventListener.Get(ContinueButton).onClick = ContinueButtonOnClick;
		UIEventListener.Get(StartButton).onClick = StartButtonOnClick;
		UIEventListener.Get(CoinShopButton).onClick = CoinShopButtonOnClick;
		UIEventListener.Get(SoundOnButton).onClick = SoundOnButtonOnClick;
		UIEventListener.Get(SoundOffButton).onClick = SoundOffButtonOnClick;
		UIEventListener.Get(SelectLanguageButton).onClick = SelectLanguageButtonOnClick;
		UIEventListener.Get(MoreGamesButton).onClick = MoreGamesButtonOnClick;
		UIEventListener.Get(HelpButton).onClick = HelpButtonOnClick;
	}

	void HelpButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HelpDialogBox);
	}

	void ContinueButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		// The returned array is read as category, stage and level at indexes 0, 1 and 2, and all
		// three are saved as the level to play before PlayScreen opens.
		int[] lastLevelPlay = MyDatabaseManager.loadLastPlayLevelFromDB();

		MyPlayerPrefsManager.saveCategoryToPlay(lastLevelPlay[0]);
		MyPlayerPrefsManager.saveStageToPlay(lastLevelPlay[1]);
		MyPlayerPrefsManager.saveLevelToPlay(lastLevelPlay[2]);

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.PlayScreen);
	}

	void StartButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
	}

	void MoreGamesButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.InAppAdScreen);
	}

	void SelectLanguageButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.SelectLanguageDialogBox);
	}

	// Use this for initialization
	void Start () 
	{
		// Sound state is applied before the coin check, and the dialog opens only when
		// verifyDailyFreeCoin has just granted coins.
		ApplySoundConfig();

		if (verifyDailyFreeCoin())
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.DailyFreeCoinDialogBox);
		}
	}

	/// <summary>
	/// Grants the daily coins at most once per calendar day. Now is formatted and parsed back with
	/// the same pattern as the stored string, so both values have minute precision. An empty stored
	/// string counts as a first run and grants at once. Otherwise year, then month, then day are
	/// compared: stored month 2 day 28 against now month 3 day 3 grants, because month 2 &lt; 3
	/// decides before the days are looked at. The same day returns false.
	/// </summary>
	bool verifyDailyFreeCoin()
	{
		string frmStringDateTimeNow = "ddd dd MMM h:mm tt yyyy";

		int coin = MyPlayerPrefsManager.loadCoin();

		string nowDateTime 			= DateTime.Now.ToString(frmStringDateTimeNow, System.Globalization.CultureInfo.InvariantCulture);
		DateTime dtNow 				= DateTime.ParseExact(nowDateTime, frmStringDateTimeNow, System.Globalization.CultureInfo.InvariantCulture);

		string lastFreeCoinDateTimeString = MyPlayerPrefsManager.loadLastFreeCoinDateTime();

		if (lastFreeCoinDateTimeString.Equals(string.Empty))
		{
			MyPlayerPrefsManager.saveCoin(coin + MyGameConstants.COIN_FREE_PER_DAY);
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(nowDateTime);

			return true;
		}

		DateTime dtLastPlay = DateTime.ParseExact(lastFreeCoinDateTimeString, frmStringDateTimeNow, System.Globalization.CultureInfo.InvariantCulture);

		int lastPlayDay   = dtLastPlay.Day;
		int lastPlayMonth = dtLastPlay.Month;
		int lastPlayYear  = dtLastPlay.Year;

		int nowDay   = dtNow.Day;
		int nowMonth = dtNow.Month;
		int nowYear  = dtNow.Year;

		if (lastPlayYear < nowYear || (lastPlayYear == nowYear && (lastPlayMonth < nowMonth || (lastPlayMonth == nowMonth && lastPlayDay < nowDay))))
		{
			MyPlayerPrefsManager.saveCoin(coin + MyGameConstants.COIN_FREE_PER_DAY);
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(nowDateTime);
			return true;
		}
		else
		if (lastPlayYear > nowYear || (lastPlayYear == nowYear && (lastPlayMonth > nowMonth || (lastPlayMonth == nowMonth && lastPlayDay > nowDay))))
		{
			// A stored date later than now is replaced by now without a grant, so the next grant
			// waits for the day after the current date rather than the later stored one.
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(nowDateTime);
			return false;
		}
		return false;
	}

	void CoinShopButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}

	/// <summary>
	/// Pausing the listener and zeroing its volume silences all audio; the visible button shows the
	/// current state, so the On button is shown while sound plays.
	/// </summary>
	void ApplySoundConfig()
	{
		if (IsSoundEnabled())
		{
			AudioListener.pause  = false;
			AudioListener.volume = 1f;

			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive(false);
		}
		else
		{
			AudioListener.pause  = true;
			AudioListener.volume = 0f;

			SoundOnButton.SetActive(false);
			SoundOffButton.SetActive(true);
		}
	}

	/// <summary>
	/// Clicking the visible On button mutes, and -100 is the value IsSoundEnabled treats as off.
	/// </summary>
	void SoundOnButtonOnClick(GameObject receivedGO)
	{
		AudioListener.pause  = true;
		AudioListener.volume = 0f;

		MyPlayerPrefsManager.saveSoundVolume(-100);

		SoundOnButton.SetActive(false);
		SoundOffButton.SetActive(true);
	}

	void SoundOffButtonOnClick(GameObject receivedGO)
	{
		AudioListener.pause  = false;
		AudioListener.volume = 1f;

		MyPlayerPrefsManager.saveSoundVolume(0);
		// The click plays only after the listener has been unpaused above, so it can be heard.
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		SoundOnButton.SetActive(true);
		SoundOffButton.SetActive(false);
	}

	/// <summary>
	/// Reads the soundVolume key directly; a missing key yields 0, so sound counts as on until -100
	/// is stored.
	/// </summary>
	bool IsSoundEnabled()
	{
		int soundVolume = PlayerPrefs.GetInt("soundVolume");
		if (soundVolume == -100)
		{
			return false;
		}
		return true;
	}
}
