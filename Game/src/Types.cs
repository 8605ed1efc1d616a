/*
 * Shared enums for ad networks, banner sizes, screens and dialogs, bulb shapes, option states and
 * hints, plus a parameterless callback delegate.
 */
using UnityEngine;



/// <summary>
/// Values are explicit; MyVideoAdManager rotates through four of them and sends any other value to
/// AdColony.
/// </summary>
public enum MyAdNetworkEnum
{
	None 	 = 0,
	Admob 	 = 1,
	Flurry 	 = 2,
	Inmobi 	 = 3,
	Tapjoy 	 = 4,
	AppLovin = 5,
	AdColony = 6,
	Vungle   = 7
}

public enum MyBannerSizeEnum
{
	Banner_320x50,
	Banner_468x60,
	Banner_728x90,
	Empty
}

public enum MyScreensEnum
{
	Empty,
	SplashScreen,
	StartScreen,
	ChooseCategoryScreen,
	ChooseStageScreen,
	ChooseLevelScreen,
	PlayScreen,
	CoinShopDialogBox,
	DailyFreeCoinDialogBox,
	HintDialogBox,
	MessageDialogBox,
	EndLevelDialogBox,
	EndStageDialogBox,
	EndCategoryDialogBox,
	EndGameDialogBox,
	SelectLanguageDialogBox,
	ExitDialogBox,
	InAppAdScreen,
	HelpDialogBox
}

public enum BulbType
{
	Empty,
	Cross,
	X,
	Round,
	HorizontalSimple,
	HorizontalLarge,
	VerticalSimple,
	VerticalLarge
}

public enum MyOptionStatesEnum
{
	NONSELECTED,
	SELECTED,
	HINT_SHOW_LETTER,
	HINT_REMOVE_LETTER
}

public enum MyHintEnum
{
	HINT_SOLVE_QUESTION,
	HINT_SHOW_LETTER,
	HINT_REMOVE_LETTER
}

/// <summary>
/// A callback that takes no arguments and returns nothing.
/// </summary>
public delegate void OnCompleteCommand();
