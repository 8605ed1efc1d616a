/*
 * Drives play through taps and reads the results from labels, from the text of Show(), from bulb
 * states and from direct calls on the database and question managers.
 */
using UnityEngine;
using Xunit;

/// <summary>The stage and level lists, playing a level, hints, Continue, and the database rules.</summary>
public class PlayTests : GameTest
{
	private const string Grid = "/UI Root/Camera/PlayScreen/Grid_Container/Grid/";

	private static bool On(string bulb)
	{
		// Reads one bulb of the play grid by its column:row name.
		return GameObject.Find(Grid + bulb).GetComponent<MyBulbManager>().IsOn;
	}

	[Fact]
	public void StageAndLevelListsLeadToTheLevel()
	{
		StartAndCloseDailyCoin();
		Do("tap StartButton", "tap HelpCloseButton", "tap Category1Button");
		Assert.Equal("0/2", Label("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid/5001/ProgressBarText"));
		// Stage 2 stays locked until 2 levels of stage 1 are solved, and tapping it leaves the
		// stage list open.
		Assert.Equal("Solve 2 levels to unlock", Label("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid/5002/ProgressBarText"));
		Do("tap 5002");
		Assert.True(IsOpen("ChooseStageScreen"));

		Do("tap 5001");
		Assert.Equal("1", Label("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid/6001/LevelText"));
		Assert.Equal("2", Label("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid/6002/LevelText"));
		Do("tap 6001");
		Assert.Equal("Level: 1-1-1", Label("/UI Root/Camera/TopBar/LevelLabel"));
		Assert.Equal("0", Label("/UI Root/Camera/PlayScreen/CountLabel"));
		Assert.Contains("row 1: 1:1 Cross on | 2:1 Cross off | 3:1 Cross on |", Show());
	}

	[Fact]
	public void TapsToggleTheCrossPatternCountMovesAndRestartRebuildsTheQuestion()
	{
		StartAndCloseDailyCoin();
		OpenLevel(1, 1, 1);
		string question = Show();
		Do("tap 2:2");
		Assert.Equal("1", Label("/UI Root/Camera/PlayScreen/CountLabel"));
		// The checks match a flipped cross around 2:2. 2:1 was off before and is now on, while 1:1
		// lies outside the cross and stays on.
		Assert.True(On("2:1") && On("2:2") && On("1:1"));
		Assert.False(On("2:3") || On("1:2") || On("3:2") || On("1:3"));

		Do("tap RestartButton");
		// Restart rebuilds the same layout as the first Show, and the stored answer still solves
		// it.
		Assert.Equal(question, Show());
		SolveLevel();
		Assert.True(IsOpen("EndLevelDialogBox"));
	}

	[Fact]
	public void EveryLevelsAnswerLightsEveryBulb()
	{
		StartAndCloseDailyCoin();
		for (int category = 1; category <= 3; category++)
		{
			for (int stage = 1; stage <= 2; stage++)
			{
				for (int level = 1; level <= 2; level++)
				{
					// Each of the 12 levels gets a fresh start. The saved category, stage and
					// level choose what the play screen loads when opened directly, and
					// RunUntilIdle lets it finish before the checks.
					Start();
					MyPlayerPrefsManager.saveCategoryToPlay(category);
					MyPlayerPrefsManager.saveStageToPlay(stage);
					MyPlayerPrefsManager.saveLevelToPlay(level);
					GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.PlayScreen);
					Player.RunUntilIdle();
					// Show() writes " off " for each unlit bulb, so the level starts with at least
					// one unlit bulb and ends with none.
					Assert.Contains(" off ", Show());
					SolveLevel();
					Assert.DoesNotContain(" off ", Show());
				}
			}
		}
	}

	[Fact]
	public void HintShowsTheNextStepForACostAndIsKeptAcrossARestart()
	{
		StartAndCloseDailyCoin();
		OpenLevel(1, 1, 1);
		Do("tap HintButton", "tap HintOkButton");
		Assert.Equal(930, Coins);
		Assert.Equal("930", Label("/UI Root/Camera/TopBar/CoinLabel"));
		Assert.Contains("1:2 Cross on hint 1 |", Show());
		// Cancelling the hint dialog charges nothing.
		Do("tap HintButton", "tap HintCancelButton");
		Assert.Equal(930, Coins);

		// After a restart the paid hint is still shown and the balance kept, with no second hint
		// added.
		Start();
		OpenLevel(1, 1, 1);
		Assert.Contains("1:2 Cross on hint 1 |", Show());
		Assert.DoesNotContain("hint 2", Show());
		Assert.Equal(930, Coins);
	}

	[Fact]
	public void ContinueOpensTheLevelPlayedLast()
	{
		StartAndCloseDailyCoin();
		Do("tap ContinueButton");
		Assert.Equal("Level: 1-1-1", Label("/UI Root/Camera/TopBar/LevelLabel"));
		Do("back", "back", "back", "back");
		OpenLevel(1, 1, 2);
		Do("back", "back", "back", "back");

		Start();
		Do("tap ContinueButton");
		// Continue follows the level opened last, 1-1-2, even across a restart.
		Assert.Equal("Level: 1-1-2", Label("/UI Root/Camera/TopBar/LevelLabel"));
		Assert.Equal("1030", Label("/UI Root/Camera/TopBar/CoinLabel"));
	}

	[Fact]
	public void DatabaseCountsAndKeepsOneRowPerSolvedLevel()
	{
		Start();
		// A fresh database gives 1-1-1 as last played. It has 2 levels in category 2 stage 1, 2
		// stages in category 3, 3 categories, and no levels in category 4.
		Assert.Equal(new[] { 1, 1, 1 }, MyDatabaseManager.loadLastPlayLevelFromDB());
		Assert.Equal(2, MyDatabaseManager.LoadNumberOfLevelsFromDB(2, 1));
		Assert.Equal(2, MyDatabaseManager.LoadNumberOfStagesFromDB(3));
		Assert.Equal(3, MyDatabaseManager.LoadNumberOfCategoriesFromDB());
		Assert.Equal(0, MyDatabaseManager.LoadNumberOfLevelsFromDB(4, 1));

		MyDatabaseManager.SaveLastPlayLevelToDB(2, 1, 2);
		MyDatabaseManager.SaveLastPlayLevelToDB(3, 2, 1);
		Assert.Equal(new[] { 3, 2, 1 }, MyDatabaseManager.loadLastPlayLevelFromDB());

		MyQuestionManager question = GameObject.Find("QuestionManager").GetComponent<MyQuestionManager>();
		question.loadQuestion(2, 1, 2);
		// Saving the same solved level twice keeps one row. One solved level out of two solves
		// neither the stage nor the category.
		question.SaveNewSolvedLevelToDB();
		question.SaveNewSolvedLevelToDB();
		Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(2, 1));
		Assert.True(MyDatabaseManager.VerifyIfSolvedLevelFromDB(2, 1, 2));
		Assert.False(MyDatabaseManager.VerifyIfSolvedLevelFromDB(2, 1, 1));
		Assert.Equal(0, MyDatabaseManager.GetNumberOfSolvedStagesFromDB(2));
		Assert.Equal(0, MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB());
	}
}
