/*
 * Solves levels through SolveLevel, which taps each step of the loaded answer. The tests then
 * check coins, solved marks and which dialog or screen each next button opens.
 */
using Xunit;

/// <summary>The end-of-level, stage, category and game dialogs, and the message dialog.</summary>
public class EndDialogTests : GameTest
{
	[Fact]
	public void SolvingALevelRecordsItAndPaysTheFirstTimeOnly()
	{
		StartAndCloseDailyCoin();
		OpenLevel(1, 1, 1);
		Printed();
		SolveLevel();
		Assert.True(IsOpen("EndLevelDialogBox"));
		Assert.Contains("sound: end level", Printed());
		// A first solve pays 30: 1030 + 30 = 1060.
		Assert.Equal(1060, Coins);
		Assert.Equal("1060", Label("/UI Root/Camera/TopBar/CoinLabel"));

		Do("tap EndLevelNextButton");
		Assert.Equal("Level: 1-1-2", Label("/UI Root/Camera/TopBar/LevelLabel"));
		Do("back");
		Assert.Equal("✓", Label("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid/6001/Solved"));
		Assert.Null(Label("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid/6002/Solved"));

		// Solving level 1 again opens the dialog but pays nothing. Back then closes it and leaves
		// level 1-1-2 loaded.
		Do("tap 6001");
		SolveLevel();
		Assert.True(IsOpen("EndLevelDialogBox"));
		Assert.Equal(1060, Coins);
		Do("back");
		Assert.False(IsOpen("EndLevelDialogBox"));
		Assert.Equal("Level: 1-1-2", Label("/UI Root/Camera/TopBar/LevelLabel"));
	}

	[Fact]
	public void EachEndDialogShowsOnceAndLeadsOnUntilTheGameEnds()
	{
		StartAndCloseDailyCoin();
		Do("tap StartButton", "tap HelpCloseButton");
		for (int category = 1; category <= 3; category++)
		{
			Do("tap Category" + category + "Button", "tap 5001", "tap 6001");
			SolveLevel();
			Do("tap EndLevelNextButton");
			SolveLevel();
			Do("tap EndLevelNextButton");
			Assert.True(IsOpen("EndStageDialogBox"));
			Do("tap EndStageNextButton");
			Assert.Equal("2/2", Label("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid/5001/ProgressBarText"));
			Assert.Equal("0/2", Label("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid/5002/ProgressBarText"));

			// Level 2 is solved before level 1 here, so its next button returns to the level list.
			// The stage dialog waits until level 1 is solved too.
			Do("tap 5002", "tap 6002");
			SolveLevel();
			Do("tap EndLevelNextButton");
			Assert.True(IsOpen("ChooseLevelScreen"));
			Do("tap 6001");
			SolveLevel();
			Do("tap EndLevelNextButton");
			Assert.True(IsOpen("EndStageDialogBox"));
			Do("tap EndStageNextButton");
			if (category < 3)
			{
				Assert.True(IsOpen("EndCategoryDialogBox"));
				Do("tap EndCategoryNextButton");
				Assert.True(IsOpen("ChooseCategoryScreen"));
			}
		}
		Assert.True(IsOpen("EndCategoryDialogBox"));
		Do("tap EndCategoryNextButton");
		Assert.True(IsOpen("EndGameDialogBox"));
		Do("tap EndGameNextButton");
		Assert.Equal("screens: StartScreen\n", Show());
		// 12 levels at 30, 6 stages at 100 and 3 categories at 100 give 1030 + 360 + 600 + 300 =
		// 2290.
		Assert.Equal(1030 + 12 * 30 + 6 * 100 + 3 * 100, Coins);

		// A level solved after the game ended opens no stage dialog and pays nothing more.
		OpenLevel(3, 2, 2);
		SolveLevel();
		Do("tap EndLevelNextButton");
		Assert.True(IsOpen("ChooseLevelScreen"));
		Assert.False(IsOpen("EndStageDialogBox"));
		Assert.Equal(1030 + 12 * 30 + 6 * 100 + 3 * 100, Coins);
	}

	[Fact]
	public void HintWithoutCoinsLeadsToTheShopAndHintAfterEveryStepJustSaysSo()
	{
		StartAndCloseDailyCoin();
		// 99 is one coin short of the 100 a hint costs.
		MyPlayerPrefsManager.saveCoin(99);
		OpenLevel(1, 1, 1);
		Do("tap HintButton", "tap HintOkButton");
		Assert.Equal("Not enough coins. Get more in the shop.", Label("/UI Root/Camera/MessageDialogBox/Message"));
		Do("tap MessageOkButton");
		Assert.True(IsOpen("CoinShopDialogBox"));
		Assert.False(IsOpen("MessageDialogBox"));
		Do("tap ShopCloseButton");

		MyPlayerPrefsManager.saveCoin(1000);
		Do("tap HintButton", "tap HintOkButton", "tap HintButton", "tap HintOkButton", "tap HintButton", "tap HintOkButton");
		// Only two hints were paid, 1000 − 2 × 100 = 800; the third found every step shown and
		// took nothing.
		Assert.Equal(800, Coins);
		Assert.Equal("All steps are already shown.", Label("/UI Root/Camera/MessageDialogBox/Message"));
		Do("tap MessageOkButton");
		Assert.Equal("screens: TopBar, PlayScreen", Show().Split('\n')[0]);
	}
}
