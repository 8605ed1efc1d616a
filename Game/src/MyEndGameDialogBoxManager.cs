/// <summary>
/// Opens only the first time every category is completed; finishing the game pays no coins.
/// </summary>
public class MyEndGameDialogBoxManager : MyEndDialogBoxManager
{
	protected override void RecordSolved()
	{
		SoundManager.PlaySoundEndGame();
		QuestionManager.SaveNewSolvedGameToDB();
	}
}
