/*
 * Wraps Unity's PlayerPrefs in one static load and save pair per setting, each pair sharing one
 * key string, so renaming a key would leave values already stored unread. Loads of unset keys
 * return PlayerPrefs' defaults, 0 for integers, except that the category, stage and level loaders
 * turn 0 into 1. Flags such as ad-free, hint display and sharing state are stored as integers, and
 * timestamps and the bundle version as strings in whatever format callers pass.
 */
using UnityEngine;

public class MyPlayerPrefsManager
{
	/// <summary>
	/// Holds no state; every member is static, so the class need not be instantiated.
	/// </summary>
	public MyPlayerPrefsManager ()
	{
	}
	
	//lastVideoDateTime
	public static string loadLastVideoDateTime()
	{
		// Kept as a string, so its date format is whatever the caller saves and later parses.
		return PlayerPrefs.GetString("lastVideoDateTime");
	}
	
	public static void saveLastVideoDateTime(string value)
	{
		PlayerPrefs.SetString ("lastVideoDateTime", value);
	}
	
	//videoPlayTimes
	public static int loadVideoPlayTimes()
	{
		return PlayerPrefs.GetInt("videoPlayTimes");
	}
	
	public static void saveVideoPlayTimes(int value)
	{
		PlayerPrefs.SetInt ("videoPlayTimes", value);
	}
	
	//zeroIfFirstTimeHelp
	public static int loadZeroIfFirstTimeHelp()
	{
		return PlayerPrefs.GetInt("zeroIfFirstTimeHelp");
	}
	
	public static void saveZeroIfFirstTimeHelp(int value)
	{
		PlayerPrefs.SetInt ("zeroIfFirstTimeHelp", value);
	}
	
	//zeroIfFirstTime
	public static int loadZeroIfFirstTime()
	{
		return PlayerPrefs.GetInt("zeroIfFirstTime");
	}
	
	public static void saveZeroIfFirstTime(int value)
	{
		PlayerPrefs.SetInt ("zeroIfFirstTime", value);
	}
	
	//bundleVersion
	public static string loadBundleVersion()
	{
		return PlayerPrefs.GetString("bundleVersion");
	}
	
	public static void saveBundleVersion(string value)
	{
		PlayerPrefs.SetString ("bundleVersion", value);
	}
	
	//lastFreeCoinDateTime
	public static string loadLastFreeCoinDateTime()
	{
		return PlayerPrefs.GetString("lastFreeCoinDateTime");
	}
	
	public static void saveLastFreeCoinDateTime(string value)
	{
		PlayerPrefs.SetString ("lastFreeCoinDateTime", value);
	}
	
	//coin
	public static int loadCoin()
	{
		// The play screen's hints spend from this balance; saveCoin overwrites it, so callers
		// compute the new total themselves.
		return PlayerPrefs.GetInt("coin");
	}
	
	public static void saveCoin(int value)
	{
		PlayerPrefs.SetInt ("coin", value);
	}
	
	//categoryToPlay
	public static int loadCategoryToPlay()
	{
		// A stored 0, which is also what an unset key returns, becomes 1, so a first run starts at
		// category 1; stage and level do the same, giving 1-1-1.
		int ret = PlayerPrefs.GetInt("categoryToPlay");
		if (ret == 0) {
            return 1;
		} else { 
            return ret;
		}
	}
	
	public static void saveCategoryToPlay(int value)
	{
		PlayerPrefs.SetInt ("categoryToPlay", value);
	}

	//stageToPlay
	public static int loadStageToPlay()
	{
		int ret = PlayerPrefs.GetInt("stageToPlay");
		if (ret == 0) {
            return 1;
		} else { 
            return ret;
		}
	}
	
	public static void saveStageToPlay(int value)
	{
		PlayerPrefs.SetInt ("stageToPlay", value);
	}

    //levelToPlay
	public static int loadLevelToPlay()
	{
		// The play screen saves the next level here before restarting, then reads it back through
		// this loader.
		int ret = PlayerPrefs.GetInt("levelToPlay");
		if (ret == 0) {
            return 1;
		} else { 
            return ret;
		}
	}
	
	public static void saveLevelToPlay(int value)
	{
		PlayerPrefs.SetInt ("levelToPlay", value);
	}

	//userLanguage
	public static string loadLanguage()
	{
		return PlayerPrefs.GetString("userLanguage");
	}
	
	public static void saveLanguage(string value)
	{
		PlayerPrefs.SetString ("userLanguage", value);
	}


	//showHint
	public static int loadShowHintSetting()
	{
		return PlayerPrefs.GetInt("showHint");
	}
	
	public static void saveShowHintSetting(int value)
	{
		PlayerPrefs.SetInt ("showHint", value);
	}

	//soundVolume
	public static int loadSoundVolume()
	{
		return PlayerPrefs.GetInt("soundVolume");
	}
	
	public static void saveSoundVolume(int value)
	{
		PlayerPrefs.SetInt ("soundVolume", value);
	}


	//countForInterstitial
	public static int loadCountForInterstitial()
	{
		return PlayerPrefs.GetInt("countForInterstitial");
	}
	
	public static void saveCountForInterstitial(int value)
	{
		PlayerPrefs.SetInt ("countForInterstitial", value);
	}
	
	//adFree
	public static int loadAdFree()
	{
		// Stored as an int, so what each value means is left to the callers; an unset key reads as
		// 0.
		return PlayerPrefs.GetInt("adFree");
	}
	
	public static void saveAdFree(int value)
	{
		PlayerPrefs.SetInt ("adFree", value);
	}

    //ifSharedAppUsingFacebook
	public static int loadIfSharedAppUsingFacebook()
	{
		return PlayerPrefs.GetInt("ifSharedAppUsingFacebook");
	}
	
	public static void saveIfSharedAppUsingFacebook(int value)
	{
		PlayerPrefs.SetInt ("ifSharedAppUsingFacebook", value);
	}

    //ifLikedUsUsingFacebook
	public static int loadIfLikedUsUsingFacebook()
	{
		return PlayerPrefs.GetInt("ifLikedUsUsingFacebook");
	}
	
	public static void saveIfLikedUsUsingFacebook(int value)
	{
		PlayerPrefs.SetInt ("ifLikedUsUsingFacebook", value);
	}

    //rateApp
    public static int loadIfRateApp()
    {
        return PlayerPrefs.GetInt("rateApp");
    }

    public static void saveIfRateApp(int value)
    {
        PlayerPrefs.SetInt("rateApp", value);
    }
}
