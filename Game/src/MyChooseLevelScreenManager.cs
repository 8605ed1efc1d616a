/*
 * Rebuilds the level list for the saved category and stage whenever the screen is enabled or the
 * app resumes. It clears the grid, reads QUESTION rows ordered by level, and adds one numbered
 * button per row, marked solved or unsolved. It then resets the scroll position. A click recovers
 * the level from the button's name, saves it and opens the play screen.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class MyChooseLevelScreenManager : MonoBehaviour
{
	public GameObject LevelButtonWithNumber_Prefab;
	public GameObject LevelButtonWithImage_Prefab;
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	
	
	#region MonoBehaviour functions
	


	/// <summary>
	/// On resume, OnEnable runs again, so the list and coin count are rebuilt from the saved state.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			OnEnable();
		}
	}
	
	void OnEnable()
	{
		RefreshTopBarText();
		DestroyLevelButtons();
		LoadLevelButtons();
	}
	#endregion
	
	
	#region Private methods
	
	private void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseLevel");
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}
	
	private void DestroyLevelButtons()
	{
		GameObject ScrollviewPanel = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		// Always removes child 0 until none remain. The loop depends on each destroyed child
		// leaving the child list at once; otherwise childCount would never fall.
		while(ScrollviewPanel.transform.childCount > 0)
		{
			NGUITools.Destroy(ScrollviewPanel.transform.GetChild(0).gameObject);
		}
		ScrollviewPanel.GetComponent<UIGrid>().Reposition();
		
	}
	
	
	private void LoadLevelButtons()
	{
		
		
		int categoryGot = MyPlayerPrefsManager.loadCategoryToPlay();
		int stageGot = MyPlayerPrefsManager.loadStageToPlay();
		int level;
		GameObject LevelButtonTemp;
		GameObject ScrollviewPanel = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		
		MyDatabaseManager DbManager= new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
		SqliteDataReader LevelsReader;
		
		// The category and stage integers are concatenated into the SQL. Rows arrive in ascending
		// level order, which is the order the buttons are added to the grid.
		string q_getStageLevel = "Select * from QUESTION where category=" + categoryGot + " and stage=" + stageGot + " order by level";
		LevelsReader = DbManager.ExecuteQuery(q_getStageLevel);
		
		
		// CreateLevelButtons
		while(LevelsReader.Read())
		{
			level = int.Parse(LevelsReader["level"].ToString());
			
			LevelButtonTemp = NGUITools.AddChild(ScrollviewPanel, LevelButtonWithNumber_Prefab);
			LevelButtonTemp.GetComponent<MyLevelButtonManager>().LevelText = level.ToString();
			// The level is encoded in the button name as prefix plus level. For example, if the
			// prefix were 1000, level 7 would produce the name "1007", and LevelButtonOnClick
			// would parse 1007 - 1000 = 7.
			LevelButtonTemp.name = (MyGameConstants.PREFIX_LEVEL_BUTTON_ID + level).ToString();
			UIEventListener.Get(LevelButtonTemp).onClick = new UIEventListener.VoidDelegate(LevelButtonOnClick);
			
			// The solved flag is looked up separately for each row, so the button's solved state
			// matches the game-state record for that exact category, stage and level.
			if(MyDatabaseManager.VerifyIfSolvedLevelFromDB(categoryGot,stageGot,level))
			{
				LevelButtonTemp.GetComponent<MyLevelButtonManager>().IsSolvedLevel = true;
			}
			else
			{
				LevelButtonTemp.GetComponent<MyLevelButtonManager>().IsSolvedLevel = false;
			}
			
		}
		
		
		ScrollviewPanel.GetComponent<UIGrid>().Reposition();
		
		GameObject UI_ScrollBar = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview");
		// Setting the scroll bar to 0 returns the view to the start of the rebuilt list.
		UI_ScrollBar.GetComponent<UIScrollBar>().value = 0;
		
		// The reader is closed before its connection, and both are released only after every
		// button is built.
		LevelsReader.Close();
		DbManager.CloseSqlConnection();
		
	}
	#endregion
	
	#region button functions
	
	private void LevelButtonOnClick(GameObject ReceivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveLevelToPlay(int.Parse(ReceivedGO.name)-MyGameConstants.PREFIX_LEVEL_BUTTON_ID);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.PlayScreen);
	}
	
	#endregion
}
