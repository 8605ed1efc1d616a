/// <summary>
/// A level pays its coins only the first time it is solved.
/// </summary>
public class MyEndLevelDialogBoxManager : MyEndDialogBoxManager
{
	protected override void RecordSolved()
	{
		SoundManager.PlaySoundEndLevel();

		if(!QuestionManager.VerifyIfSolvedLevelFromDB())
		{
			GiveCoins(MyGameConstants.COIN_SOLVE_LEVEL);
		}
		QuestionManager.SaveNewSolvedLevelToDB();
	}
}
