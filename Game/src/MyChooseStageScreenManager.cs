/*
 * Rebuilds the stage list for the saved category whenever the screen is enabled or the app
 * resumes. First it counts every solved level in the category from the game-state database. It
 * then reads STAGE rows: a stage whose levels_to_unlock is at most that count gets a clickable
 * button with progress, and any other stage gets a locked button. A click decodes the stage
 * number, saves it and opens the level screen.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class MyChooseStageScreenManager : MonoBehaviour
{
	public GameObject EnabledStageButton_Prefab;
	public GameObject DisabledStageButton_Prefab;
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;


	
	#region MonoBehaviour functions
	
	void OnEnable()
	{
		RefreshTopBarText();
		DestroyStageButtons();
		LoadStageButtons();
	}
	
	/// <summary>
	/// On resume, OnEnable runs again, so locks and progress reflect any levels solved while the
	/// app was away.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			OnEnable();
		}
	}
	
	#endregion
	
	
	#region Private methods
	

	private void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseStage");
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}
	
	private void DestroyStageButtons()
	{
		GameObject ScrollviewPanel = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		while(ScrollviewPanel.transform.childCount > 0)
		{
			NGUITools.Destroy(ScrollviewPanel.transform.GetChild(0).gameObject);
		}
		ScrollviewPanel.GetComponent<UIGrid>().Reposition();
	}
	
	
	private void LoadStageButtons()
	{
		int numberOfRowsInDB = 0;
		int categoryGot = MyPlayerPrefsManager.loadCategoryToPlay();
		
		MyDatabaseManager DbManager_gameState = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		// The count covers solved levels across all stages of the category. That one total is the
		// threshold every stage's unlock requirement is compared against.
		string q_string_getNumberOfSolvedLevels = "Select COUNT(*) as NumberOfRows from SOLVEDLEVELS where category=" + categoryGot + " order by stage";
		SqliteDataReader NumberOfSolvedLevels_dataReader = DbManager_gameState.ExecuteQuery(q_string_getNumberOfSolvedLevels);
		// A COUNT query returns a single row even when nothing is solved, so one Read gives 0 in
		// that case.
		NumberOfSolvedLevels_dataReader.Read();
		numberOfRowsInDB = int.Parse(NumberOfSolvedLevels_dataReader["NumberOfRows"].ToString());

		NumberOfSolvedLevels_dataReader.Close();
		// The game-state connection is closed before the question database connection is opened.
		DbManager_gameState.CloseSqlConnection();
		
		MyDatabaseManager DbManager= new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
		SqliteDataReader StagesReader;
		
		string q_getCategoryStages = "Select * from STAGE where category=" + categoryGot + " order by stage";
		StagesReader = DbManager.ExecuteQuery(q_getCategoryStages);
		
		// CreateStageButton
		GameObject StageButtonTemp;
		GameObject ScrollviewPanel = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		while(StagesReader.Read())
		{
			int levelsToUnlock = int.Parse(StagesReader["levels_to_unlock"].ToString());
			int stage = int.Parse(StagesReader["stage"].ToString());
			string stageName = (StagesReader["stage_name"].ToString());
			
			// For example, with 12 levels solved, a stage needing 10 is enabled and a stage
			// needing 15 is shown as locked.
			if( levelsToUnlock <= numberOfRowsInDB)
			{
				//stage enabled
				StageButtonTemp = NGUITools.AddChild(ScrollviewPanel, EnabledStageButton_Prefab);
				StageButtonTemp.name = (MyGameConstants.PREFIX_STAGE_BUTTON_ID + stage).ToString();
				UIEventListener.Get(StageButtonTemp).onClick = new UIEventListener.VoidDelegate(StageButtonOnClick);
				StageButtonTemp.GetComponent<MyStageButtonManager>().StageText = Localization.Get("Stage") + ": " + stageName;
				
				int numberOfLevelsOfThisStageInQuestionDB =  MyDatabaseManager.LoadNumberOfLevelsFromDB(categoryGot, stage);
				int numberOfSolvedLevelFromThisStage = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(categoryGot,stage);
				
				// For example, 3 solved out of 12 levels gives 0.25 and the text "3/12". A stage
				// with no levels gets 0 instead of a division by zero.
				StageButtonTemp.GetComponent<MyStageButtonManager>().StageProgressValue = numberOfLevelsOfThisStageInQuestionDB > 0 ? (float)numberOfSolvedLevelFromThisStage / numberOfLevelsOfThisStageInQuestionDB : 0f;
				StageButtonTemp.GetComponent<MyStageButtonManager>().StageProgressBarText = numberOfSolvedLevelFromThisStage.ToString() + "/" +  numberOfLevelsOfThisStageInQuestionDB.ToString();
				
				// Equal counts mark the stage solved, and this includes a stage with zero levels
				// and zero solved.
				if(numberOfSolvedLevelFromThisStage == numberOfLevelsOfThisStageInQuestionDB)
				{
					StageButtonTemp.GetComponent<MyStageButtonManager>().Solved = true;
				}
				else
				{
					StageButtonTemp.GetComponent<MyStageButtonManager>().Solved = false;
				}
				
				
			}
			else
			{
				//stage disabled
				StageButtonTemp = NGUITools.AddChild(ScrollviewPanel, DisabledStageButton_Prefab);
				StageButtonTemp.name = (MyGameConstants.PREFIX_STAGE_BUTTON_ID + stage).ToString();
				StageButtonTemp.GetComponent<MyStageButtonManager>().StageText = Localization.Get("Stage") + ": " + stageName;
				StageButtonTemp.GetComponent<MyStageButtonManager>().StageProgressValue = 0;
				// The localized LockedUntil text is used as a format string, with levelsToUnlock
				// as its first argument.
				StageButtonTemp.GetComponent<MyStageButtonManager>().StageProgressBarText = string.Format(Localization.Get("LockedUntil"),levelsToUnlock);
				StageButtonTemp.GetComponent<MyStageButtonManager>().Solved = true;
				
			}
		}
		ScrollviewPanel.GetComponent<UIGrid>().Reposition();
		
		GameObject UI_ScrollBar = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview");
		UI_ScrollBar.GetComponent<UIScrollBar>().value = 0;
		
		StagesReader.Close();
		DbManager.CloseSqlConnection();
	}
	
	#endregion
	
	#region button functions
	private void StageButtonOnClick(GameObject ReceivedGO)
	{	
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		// Reverses the name encoding from LoadStageButtons by subtracting the same prefix from the
		// parsed name.
		int stage = int.Parse(ReceivedGO.name)-MyGameConstants.PREFIX_STAGE_BUTTON_ID;
		MyPlayerPrefsManager.saveStageToPlay(stage);
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseLevelScreen);
	}
	#endregion
}
