/// <summary>
/// Opens only the first time a category is completed (MyPlayScreenManager.SelectNextStage checks it).
/// </summary>
public class MyEndCategoryDialogBoxManager : MyEndDialogBoxManager
{
	protected override void RecordSolved()
	{
		SoundManager.PlaySoundEndCategory();
		QuestionManager.SaveNewSolvedCategoryToDB();
		GiveCoins(MyGameConstants.COIN_SOLVE_CATEGORY);
	}
}
