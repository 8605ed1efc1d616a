/*
 * Checks the start screen by restarting the game with Start(), tapping with Do, and reading open
 * screens, labels, saved prefs and printed output. Start() is called more than once in a test to
 * show what outlives a restart: the daily-coin date, sound, help already seen, and language. The
 * first line of Show() lists the open screens and dialogs.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The start, the back key, sound, help, languages and swipes.</summary>
public class StartScreenTests : GameTest
{
	[Fact]
	public void FirstRunGivesFirstTimeAndDailyCoinsOncePerDay()
	{
		Start();
		Assert.StartsWith("screens: StartScreen, DailyFreeCoinDialogBox\n", Show());
		Assert.False(IsOpen("SplashScreen"));
		Assert.Equal("+30", Label("/UI Root/Camera/DailyFreeCoinDialogBox/LabelFreeCoin"));

		Do("tap DailyCloseButton", "tap StartButton");
		// The +30 daily coins on top of the first-run coins give 1030.
		Assert.Equal("1030", Label("/UI Root/Camera/TopBar/CoinLabel"));

		// A second start on the same day opens no daily dialog and adds no coins.
		Start();
		Assert.False(IsOpen("DailyFreeCoinDialogBox"));
		Assert.Equal(1030, Coins);
	}

	[Fact]
	public void DailyCoinsComeAgainOnALaterDay()
	{
		Start();
		// Backdates the last claim by one day in this fixed format with invariant culture, so the
		// next start counts as a new day and adds 30, taking 1030 to 1060.
		PlayerPrefs.SetString("lastFreeCoinDateTime", DateTime.Now.AddDays(-1).ToString("ddd dd MMM h:mm tt yyyy", System.Globalization.CultureInfo.InvariantCulture));
		Start();
		Assert.True(IsOpen("DailyFreeCoinDialogBox"));
		Assert.Equal(1060, Coins);
	}

	[Fact]
	public void BackClosesTheDialogThenOpensExitThenLeavesTheCategoryScreen()
	{
		Start();
		// The first back closes the daily dialog, the second opens the exit dialog, and the third
		// closes it again before the category screen is reached.
		Do("back");
		Assert.Equal("screens: StartScreen\n", Show());
		Do("back");
		Assert.True(IsOpen("ExitDialogBox"));
		Do("back", "tap StartButton", "tap HelpCloseButton");
		Assert.True(IsOpen("ChooseCategoryScreen"));
		Do("back");
		Assert.Equal("screens: StartScreen\n", Show());
	}

	[Fact]
	public void RestartWithADialogOpenLetsTheNextDialogOpen()
	{
		Start();
		// Restarts to the start screen while the daily dialog is still open. The language dialog
		// must still open afterwards.
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().CloseAllScreensAndOpenStartScreen();
		Player.RunUntilIdle();
		Assert.Equal("screens: StartScreen\n", Show());
		Do("tap SelectLanguageButton");
		Assert.True(IsOpen("SelectLanguageDialogBox"));
	}

	[Fact]
	public void SoundButtonSwitchesSoundAndTheChoiceSurvivesARestart()
	{
		StartAndCloseDailyCoin();
		Do("tap SoundOnButton");
		Assert.True(AudioListener.pause);
		Assert.True(IsOpen("StartScreen/SoundOffButton"));
		Printed();
		Do("tap HelpButton");
		Assert.DoesNotContain("sound:", Printed());

		Start();
		Assert.True(AudioListener.pause);
		Assert.False(IsOpen("StartScreen/SoundOnButton"));
		Do("tap SoundOffButton");
		Assert.False(AudioListener.pause);
		Assert.Contains("sound: click", Printed());
		Start();
		Assert.True(IsOpen("StartScreen/SoundOnButton"));
	}

	[Fact]
	public void HelpOpensFromTheButtonAndOnTheFirstCategoryVisitOnly()
	{
		StartAndCloseDailyCoin();
		Do("tap HelpButton");
		Assert.True(IsOpen("HelpDialogBox"));
		Do("tap HelpCloseButton");
		Assert.False(IsOpen("HelpDialogBox"));

		// The first category visit opens help by itself. Later visits, even after a restart, do
		// not.
		Do("tap StartButton");
		Assert.True(IsOpen("HelpDialogBox"));
		Do("tap HelpCloseButton", "back", "tap StartButton");
		Assert.False(IsOpen("HelpDialogBox"));
		Start();
		Do("tap StartButton");
		Assert.False(IsOpen("HelpDialogBox"));
	}

	[Fact]
	public void LanguageDialogSwitchesAllFourLanguagesAndTheChoiceSurvivesARestart()
	{
		StartAndCloseDailyCoin();
		string[] names = { "English", "Spanish", "Korean", "Portuguese" };
		string[] titles = { "Choose a category", "Elige una categoría", "카테고리 선택", "Escolha uma categoria" };
		for (int i = 0; i < names.Length; i++)
		{
			Do("tap SelectLanguageButton", "tap " + names[i] + "Button");
			Assert.Equal(names[i], Localization.language);
			Assert.False(IsOpen("SelectLanguageDialogBox"));
			Do("tap StartButton");
			// Help appears only on the first category visit, so it is closed only when it is open.
			if (IsOpen("HelpDialogBox")) Do("tap HelpCloseButton");
			Assert.Equal(titles[i], Label("/UI Root/Camera/TopBar/LevelLabel"));
			Do("back");
		}
		Start();
		Assert.Equal("Portuguese", Localization.language);
	}

	[Fact]
	public void FirstRunTakesTheSystemLanguageOnlyWhenTheGameHasIt()
	{
		Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", "Korean");
		Start();
		Assert.Equal("Korean", MyPlayerPrefsManager.loadLanguage());
		Assert.Equal("레벨", Localization.Get("Level"));

		// The reset and the deleted prefs file make the next Start() a first run again. German is
		// not one of the game's languages, so English is chosen.
		Player.Reset();
		System.IO.File.Delete(System.IO.Path.Combine(SaveDir, "prefs.txt"));
		Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", "German");
		Start();
		Assert.Equal("English", MyPlayerPrefsManager.loadLanguage());
	}

	[Fact]
	public void SwipePrintsItsDirection()
	{
		StartAndCloseDailyCoin();
		Printed();
		// Each swipe goes from the first x y to the second, and the larger move picks the axis,
		// with y going up. For example, 500,500 to 100,520 moves x by -400, so it prints Left. The
		// last swipe moves only 40 and prints nothing.
		Do("swipe 500 500 100 520", "swipe 100 500 500 480", "swipe 500 100 520 500", "swipe 500 500 520 100", "swipe 500 500 540 500");
		Assert.Equal("My Left\nMy Right\nMy Up\nMy Down\n", Printed());
	}
}
