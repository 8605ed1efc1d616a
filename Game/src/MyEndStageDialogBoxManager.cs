/// <summary>
/// Opens only the first time a stage is completed (MyPlayScreenManager.SelectNextLevel checks it).
/// </summary>
public class MyEndStageDialogBoxManager : MyEndDialogBoxManager
{
	protected override void RecordSolved()
	{
		SoundManager.PlaySoundEndStage();
		QuestionManager.SaveNewSolvedStageToDB();
		GiveCoins(MyGameConstants.COIN_SOLVE_STAGE);
	}
}
