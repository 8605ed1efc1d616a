/// <summary>
/// Holds the game's configuration in one static class: ad network identifiers, server endpoints,
/// purchase ids, coin rewards, UI flags, fonts and database file names. Most entries are
/// compile-time consts. The coin pack amounts and prices, file names and fonts are static fields
/// that can be reassigned at runtime. The four DB_CONNECTION_STRING fields stay null until
/// MyGameManager.Start fills three of them. GetCategoryName maps a category id to its display name.
/// </summary>
public class MyGameConstants 
{
	#region Store constants here...

	public const string APP_NAME_DEFAULT = "Light Puzzle";
	public const string APP_BUNDLE_NAME = "com.torlevel.lightpuzzle";

	public const string AD_NETWORK_SELECT_URL = "http://apps.torlevel.example/get_ad_network.php";


	#region App Local Ad API
	public const string IN_APP_AD_URL = "http://apps.torlevel.example/local_ad.php";
	public const string IN_APP_AD_PLATFORM = "1";
	public const string IN_APP_AD_ICON_FOLDER = "http://apps.torlevel.example/local_icons/";
	#endregion

	#region Inmobi From Ad Network Select
	public const string INMOBI_BANNER_ID 			= "YOUR_INMOBI_BANNER_ID";
	/// <summary>
	/// Placement ids are long because they are passed as the first argument of
	/// InMobiAndroid.createBanner and loadInterstitial.
	/// </summary>
	public const long INMOBI_BANNER_PLACEMENT_ID 	= 0;
	public const string INMOBI_INTERSTITIAL_ID 		= "YOUR_INMOBI_INTERSTITIAL_ID";
	public const long INMOBI_INTERSTITIAL_PLACEMENT_ID = 0;
	#endregion

	#region AdMob From Ad Network Select
	public const string ADMOB_ID_BANNER_ANDROID = "YOUR_ADMOB_BANNER_ID";
	public const string ADMOB_ID_INTERSTITIAL_ANDROID = "";
	public const string ADMOB_TEST_DEVICE = "YOUR_ADMOB_TEST_DEVICE_ID";
	public const int ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL = 70;
	#endregion

	#region AdColony From Ad Network Select
	public const string ADCOLONY_CLIENT_OPTIONS = "version:1.00,store:google";
	public const string ADCOLONY_APPID 			= "YOUR_ADCOLONY_APP_ID";
	public const string ADCOLONY_ZONEID 		= "YOUR_ADCOLONY_ZONE_ID";
	#endregion
	
	#region Flurry From Ad Network Select
	public const string FLURRY_APP_API_KEY = "YOUR_FLURRY_API_KEY";
	/// <summary>
	/// These must equal the space strings the Flurry callbacks report, because MyFlurryManager
	/// matches adSpace against them with Equals.
	/// </summary>
	public const string FLURRY_ID_BANNER 			= "Light Puzzle - Banner";
	public const string FLURRY_ID_INTERSTITIAL 		= "Light Puzzle - Interstitial";
	public const string FLURRY_ID_VIDEO 			= "Light Puzzle - Video";
	#endregion



	#region Play Video
	public const int MAX_VIDEO_PLAY_PER_DAY = 7;
	#endregion


	#region In App Purchase

	//Refer to the article: http://developer.android.com/google/play/licensing/licensing-verify-responses.html
	public const string GOOGLE_PLAY_SECRET = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	public const string COIN_PACK1_ID = "coinpack1";
	public const string COIN_PACK2_ID = "coinpack2";
	public const string COIN_PACK3_ID = "coinpack3";
	public const string COIN_PACK4_ID = "coinpack4";
	public const string COIN_PACK5_ID = "coinpack5";

	/// <summary>
	/// Static fields rather than consts, so these amounts and the prices below can be replaced
	/// while the game runs.
	/// </summary>
	public static int COIN_PACK1_COIN_AMOUNT = 1000;
	public static int COIN_PACK2_COIN_AMOUNT = 2500;
	public static int COIN_PACK3_COIN_AMOUNT = 7500;
	public static int COIN_PACK4_COIN_AMOUNT = 20000;
	public static int COIN_PACK5_COIN_AMOUNT = 50000;

	public static string COIN_PACK1_DEFAULT_PRICE = "$0.99";
	public static string COIN_PACK2_DEFAULT_PRICE = "$1.99";
	public static string COIN_PACK3_DEFAULT_PRICE = "$4.99";
	public static string COIN_PACK4_DEFAULT_PRICE = "$9.99";
	public static string COIN_PACK5_DEFAULT_PRICE = "$19.99";
	#endregion

	#region Coin management
	/// <summary>
	/// MyGameManager.Start grants this amount once, when the first-time flag reads 0.
	/// </summary>
	public const int COIN_FIRST_TIME 		= 1000;
	public const int COIN_FREE_PER_DAY 		= 30;
	public const int COIN_SOLVE_LEVEL		= 30;
	public const int COIN_SOLVE_STAGE		= 100;
	public const int COIN_SOLVE_CATEGORY	= 100;
	public const int COIN_HINT_SHOW_LETTER	= 100;
	public const int COIN_FACEBOOK_APP_SHARE = 250;
	public const int COIN_FACEBOOK_LIKE_US = 250;
	public const int COIN_RATE_APP = 250;
	public const int COIN_WATCH_VIDEO = 20;
	#endregion

	#region App Market HTTP Address
	public const string APP_MARKET_URL = "market://details?id=com.torlevel.lightpuzzle";
	public const string APP_WEB_URL = "http://play.google.com/store/apps/details?id=com.torlevel.lightpuzzle";
	public const string FACEBOOK_PAGE_URL = "http://www.facebook.com/torlevel";
	public const string FACEBOOK_MARKET_URL = "fb://page/YOUR_FACEBOOK_PAGE_ID";
	#endregion
	#region Game Functionality

	#region Game Cycle
	public const bool USE_CHOOSE_CATEGORY 		= true;
	public const bool USE_CHOOSE_STAGE 			= true;
	public const bool USE_CHOOSE_LEVEL 			= true;

	public const bool USE_IMAGE_IN_LEVEL_BUTTON = false;
	#endregion

	#region Languages
	public const bool ONLY_USE_DEFAULT_LANGUAGE = false;
	public const string DEFAULT_LANGUAGE 		= "English";
	public const bool SUPPORT_KOREAN 			= true;
	#endregion

	#region Objects' ID
	/// <summary>
	/// Prefixes offset object ids; for example, the third in-app ad button is named
	/// PREFIX_IP_APP_AD_ID + 2, which gives "7002".
	/// </summary>
	public const int PREFIX_ANSWER_ID 				= 1000;
	public const int PREFIX_OPTION_ID 				= 2000;
	public const int PREFIX_OPTION_BACK_ID 			= 3000;
	public const int PREFIX_ANSWER_BLANK_SPACE_ID 	= 4000;
	public const int PREFIX_STAGE_BUTTON_ID 		= 5000;
	public const int PREFIX_LEVEL_BUTTON_ID 		= 6000;
	public const int PREFIX_IP_APP_AD_ID 			= 7000;
	#endregion

	#endregion
	#endregion



	#region Do not touch in this area
	#region Main Database
	/// <summary>
	/// Built in MyGameManager.Start as "URI=file:" + persistentDataPath + "/" + file name;
	/// QUESTION_NEW is not set there.
	/// </summary>
	public static string DB_CONNECTION_STRING_FILE_QUESTION;
	public static string DB_CONNECTION_STRING_FILE_GAMESTATE;
	public static string DB_CONNECTION_STRING_FILE_HINT;
	public static string DB_CONNECTION_STRING_FILE_QUESTION_NEW;

	/// <summary>
	/// MyGameManager copies files under these names from StreamingAssets to persistentDataPath, so
	/// renaming one needs a matching asset file.
	/// </summary>
	public static string FILE_QUESTION_NAME 		= "unityq.dll";
	public static string FILE_GAMESTATE_NAME 		= "unityg.dll";
	public static string FILE_HINT_NAME 			= "unityh.dll";
	public static string FILE_QUESTION_NEW_NAME 	= "libquest_new.dll";
	#endregion
	#region Localization
	/// <summary>
	/// MyGameManager compares Application.systemLanguage.ToString() to these entries exactly, so
	/// each must spell a SystemLanguage enum name.
	/// </summary>
	public static string[] AVAILABLE_LANGUAGES = {"English", "Spanish", "Korean", "Portuguese"};
	public static string FONT_TITLE_KOREAN 		= "Fonts/aHanuiM";
	public static string FONT_TITLE_LATIN 		= "Fonts/Cabin-Bold-TTF";
	public static string FONT_MESSAGE_LATIN 	= "Fonts/MICROSS";
	public static string FONT_MESSAGE_KOREAN 	= "Fonts/aHanuiL";
	public static string FONT_OTHER_LATIN 		= "Fonts/Broadway_latin";
	public static string FONT_OTHER_KOREAN 		= "Fonts/aHanuiM";
	public static float FONT_TITLE_KOREAN_Y_CHANGE 		= 0.03f;
	public static float FONT_MESSAGE_KOREAN_Y_CHANGE 	= 0.05f;
	public static float FONT_OTHER_KOREAN_Y_CHANGE 		= 0.03f;
	#endregion
	/// <summary>
	/// Ids outside 1 to 3, including 0 and negatives, return "No category".
	/// </summary>
	public static string GetCategoryName(int categoryId)
	{
		switch(categoryId)
		{
		case 1: return "Category1";
		case 2: return "Category2";
		case 3: return "Category3";
		default:	return "No category";
		}
	}
	#endregion
}
