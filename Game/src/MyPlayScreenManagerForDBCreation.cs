/*
 * Runs a lights-out style puzzle screen that can also write the current bulb grid back into the
 * question database. On enable, StartLevel reads category, stage and level from PlayerPrefs, has
 * QuestionManager load that question, and ShowQuestion parses its grid string into freshly built
 * bulb objects named "col:row" under Grid. A click on a bulb flips it and its neighbours in the
 * pattern of its type, bumps Count, and once every bulb is on the end-level dialog starts a chain
 * of delegates that moves to the next level, stage, category or the start screen. NumerOfUsedHints
 * and the named children of Grid are the state that hints, clicks and checks share.
 */
using UnityEngine;
using System.Collections;
using System; 

public class MyPlayScreenManagerForDBCreation : MonoBehaviour {

	/// <summary>
	/// Supplies the loaded question: the grid string, numCols and numRows, the ordered solution
	/// cells in answerCols and answerRows, and the current category, stage and level.
	/// </summary>
	public MyQuestionManager QuestionManager;
	
	public GameObject Grid_Container;
	/// <summary>
	/// Parent of the bulb objects; every lookup in this class finds a bulb by the child name
	/// "col:row", 1-based with the column first, so those names are how the grid is addressed.
	/// </summary>
	public GameObject Grid;
	/// <summary>
	/// Prefabs cloned by ShowQuestion, one per bulb type; each needs a UISprite, a MyBulbManager
	/// and at least two more sprites in its hierarchy.
	/// </summary>
	public GameObject Bulb_Cross, Bulb_X, Bulb_Round;
	public GameObject Bulb_HorizontalSimple, Bulb_HorizontalLarge;
    public GameObject Bulb_VerticalSimple, Bulb_VerticalLarge;
	
	public GameObject RestartButton;
	public GameObject HintButton;
	

	public GameObject HintDialogBox;
    public GameObject MessageDialogBox;
    public GameObject EndLevelDialogBox;
    public GameObject EndStageDialogBox;
    public GameObject EndCategoryDialogBox;
    public GameObject EndGameDialogBox;
	
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	public UILabel CountLabel;

    /// <summary>
    /// Used only by the path that dumps the live grid to text and to the database.
    /// </summary>
    public GameObject ShowGridInStringButton;
    public UILabel GridInStringLabel;
	
	/// <summary>
	/// Number of solution steps revealed so far; it is reset to 0 for each level, capped by the
	/// number of answer cells, and replayed by ShowHints after every rebuild.
	/// </summary>
	int NumerOfUsedHints;
	/// <summary>
	/// Clicks on bulbs since the grid was last built; ShowQuestion resets it, so a restart clears
	/// it too.
	/// </summary>
	int Count;

    /// <summary>
    /// Serialises the grid as it is now, not as it was loaded, in the format ShowQuestion parses:
    /// rows joined by "|", cells by ":", each cell one type digit from getBulbTypeInInt plus T or F
    /// for on. A 2x2 grid with a lit Cross and an unlit X on top and an unlit Round and a lit
    /// VerticalLarge below gives "1T:2F|3F:7T".
    /// </summary>
    void ShowGridInStringButtonOnClick(GameObject receivedGO)
    {
        int numCols = QuestionManager.numCols;
        int numRows = QuestionManager.numRows;
        string bulbGridInString = string.Empty;

        Boolean isFirstRow = true;
        Boolean isFirstCol = true;
        // These loops run from 1 to match the child names, while ShowQuestion indexes its arrays
        // from 0.
        for (int row=1; row<=numRows; row++)
        {
            if (!isFirstRow)
                bulbGridInString += "|";
            isFirstCol = true;
            for (int col=1; col<=numCols; col++)
            {
                if (!isFirstCol)
                    bulbGridInString += ":";

                string gridElementToGet = col + ":" + row;
                GameObject childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
                bulbGridInString += getBulbTypeInInt(childGO.GetComponent<MyBulbManager>().bulbType).ToString();
                if (childGO.GetComponent<MyBulbManager>().IsOn)
                    bulbGridInString += "T";
                else
                    bulbGridInString += "F";
                isFirstCol = false;
            }
            isFirstRow = false;
        }

        //FOR DEBUG
        GridInStringLabel.text = bulbGridInString;


        // The delete runs before the insert, so repeated clicks leave exactly one row for category
        // 100, stage 100, level 100 holding the latest grid.
        MyDatabaseManager _myDatabaseManager = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
        string executeQuery = "Delete from QUESTION where category=100 and stage=100 and level=100";
        _myDatabaseManager.ExecuteQuery(executeQuery);
        
        executeQuery = "Insert into QUESTION (category, stage, level, question, answer)";
        // Doubling every single quote keeps the grid text inside the SQL string literal; the
        // answer column is written empty.
        executeQuery += " values (100,100,100,'" + bulbGridInString.Replace("'", "''") + "','')";
        _myDatabaseManager.ExecuteQuery(executeQuery);
        _myDatabaseManager.CloseSqlConnection();

    }

    
    /// <summary>
    /// Handlers are wired once per component lifetime, while OnEnable reruns StartLevel every time
    /// the screen is shown.
    /// </summary>
    void Awake() {
		UIEventListener.Get(RestartButton).onClick = RestartButtonOnClick;
		UIEventListener.Get(HintButton).onClick = HintButtonNewOnClick; 
        UIEventListener.Get(ShowGridInStringButton).onClick = ShowGridInStringButtonOnClick;
    }
	
	void OnEnable() {
		StartLevel();
	}
	
	/// <summary>
	/// Rebuilds the current question without reloading it or touching coins; hints already paid for
	/// are shown again and the fade-in replays.
	/// </summary>
	void RestartButtonOnClick(GameObject receivedGO)
	{
		StartCoroutine(ShowQuestion());
		StartCoroutine(ShowHints());
		StartCoroutine(ShowQuestionAnimation());
	}
	
	/// <summary>
	/// Only prepares and opens the hint dialog; coins are checked and spent later in ExecuteHint,
	/// which is handed to the dialog as its delegate.
	/// </summary>
	void HintButtonNewOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyHintDialogBoxManager _dialogBoxManager = HintDialogBox.GetComponent<MyHintDialogBoxManager>();
		_dialogBoxManager.TitleText = Localization.Get("Hint");
		// The price shown here is the one that ExecuteHint checks and deducts.
		_dialogBoxManager.MessageText = String.Format(Localization.Get("HintMessage"), MyGameConstants.COIN_HINT_SHOW_LETTER.ToString());
		_dialogBoxManager.HintType = MyHintEnum.HINT_SHOW_LETTER;
		_dialogBoxManager.dialogBoxDelegate = ExecuteHint;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HintDialogBox);
	}
	
	/// <summary>
	/// Does nothing when execute is false. With enough coins and steps left it reveals one more
	/// step by rebuilding the grid and replaying the hints, then deducts the price; when every step
	/// is already shown it opens a message and charges nothing; with too few coins the message's
	/// delegate leads to the coin shop. For a question with three answer cells, the fourth paid
	/// request lands in the AllOptionsCorrect branch.
	/// </summary>
	void ExecuteHint(bool execute)
	{
		if (execute)
		{
			int coins = MyPlayerPrefsManager.loadCoin();
			if (coins >= MyGameConstants.COIN_HINT_SHOW_LETTER)
			{
				if (NumerOfUsedHints < QuestionManager.answerCols.Count)
				{
					// Incremented before the rebuild so that ShowHints, which reads it a frame
					// later, includes the new step.
					NumerOfUsedHints++;
					StartCoroutine(ShowQuestion());
					StartCoroutine(ShowHints());
					// Saves the balance read above minus the price, then refreshes the label from
					// the stored value.
					MyPlayerPrefsManager.saveCoin(coins - MyGameConstants.COIN_HINT_SHOW_LETTER);
					RefreshCoinText();
				} else {
					MyMessageDialogBoxManager _dialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
					_dialogBoxManager.MessageText = Localization.Get("AllOptionsCorrect");
					_dialogBoxManager.dialogBoxDelegate = null;
					GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
				}
			} else {
				MyMessageDialogBoxManager _dialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
				_dialogBoxManager.MessageText = Localization.Get("NoCoin");
				_dialogBoxManager.dialogBoxDelegate = ShowCoinShop;
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
			}
		}
	}
	
	/// <summary>
	/// Marks the first NumerOfUsedHints solution cells in order with step numbers 1, 2, ... and
	/// scales each in from zero over 0.2 s after a 0.3 s pause, so three hints take about 1.5 s.
	/// </summary>
	IEnumerator ShowHints()
	{
		// It is started just after ShowQuestion, which destroys and recreates the bulbs looked up
		// here, so it first waits out the current frame.
		yield return new WaitForEndOfFrame();
		
		for (int i=0; i<NumerOfUsedHints; i++)
		{
			string bulbToSearch = QuestionManager.answerCols[i] + ":" + QuestionManager.answerRows[i];
			GameObject childGO = Grid.transform.FindChild(bulbToSearch).gameObject;
			yield return new WaitForSeconds(0.3f);
			childGO.GetComponent<MyBulbManager>().StepOfSolution = i+1;
			TweenScale tween = TweenScale.Begin(childGO,0.2f,new Vector3(1,1,1));
			tween.from = new Vector3(0,0,0);
			tween.Play(true);
			yield return new WaitForSeconds(0.2f);
		}
		
	}
	
	/// <summary>
	/// Hints are cleared before the load, and the question must be loaded before ShowQuestion reads
	/// numCols, numRows and the grid string.
	/// </summary>
	void StartLevel()
	{	
		NumerOfUsedHints = 0;
		LoadQuestionManagerFromDB();
		RefreshCategoryText();
		RefreshLevelText();
		RefreshCoinText();
		StartCoroutine(ShowQuestion());
		StartCoroutine(ShowQuestionAnimation());
	}
	
	/// <summary>
	/// Unset selections come back from PlayerPrefs as 1; SelectNextLevel depends on this method by
	/// saving levelToPlay before calling StartLevel.
	/// </summary>
	void LoadQuestionManagerFromDB()
	{
		int category = MyPlayerPrefsManager.loadCategoryToPlay();
		int stage = MyPlayerPrefsManager.loadStageToPlay();
		int level = MyPlayerPrefsManager.loadLevelToPlay();
		MyDatabaseManager.SaveLastPlayLevelToDB(category, stage, level);
		QuestionManager.loadQuestion(category, stage, level);
	}
	
	/// <summary>
	/// Only "T" or "t" count as on; any other flag character, such as "F", reads as off.
	/// </summary>
	bool IsTrue(string str)
	{
		if (str.Equals("T") || str.Equals("t"))
			return true;
		return false;
	}

	/// <summary>
	/// Rebuilds every bulb from the question string, so it both starts a level and resets one. Each
	/// cell must be at least two characters, one type digit then the on flag, and there must be at
	/// least numRows rows of numCols cells; in "4T:6F" the first cell is a lit HorizontalSimple and
	/// the second an unlit VerticalSimple.
	/// </summary>
	IEnumerator ShowQuestion()
	{
		string bulbGridInString = QuestionManager.question;
		int numCols = QuestionManager.numCols;
		int numRows = QuestionManager.numRows;
		
		
		string[] rows = bulbGridInString.Split('|');
		// Arrays are indexed [col, row] from 0; the object names use the same order from 1.
		BulbType[,] bulbGrid = new BulbType[numCols,numRows];
		Boolean[,] bulbOn = new Boolean[numCols,numRows];
		for (int row=0; row<numRows; row++)
		{
			string[] cols = rows[row].Split(':');
			for (int col=0; col<numCols; col++)
			{
				bulbGrid[col,row] = getBulbType(int.Parse(cols[col].Substring(0,1)));
				bulbOn[col,row] = IsTrue(cols[col].Substring(1,1));
			}
		}
		
		// Sizes are in NGUI units for a layout 768 units tall. On a 1280x720 screen the ratio is
		// about 1.067 and the width 1366, so each cell of a 5-column grid is (1366 - 91.07) / 5,
		// about 255, with bulbs cut to 254, and the container is 1297 square.
		float ratio = 768f/Screen.height;
		float NGUIScreenWidth = Mathf.Ceil(Screen.width*ratio);

		float cellWidth = (NGUIScreenWidth - NGUIScreenWidth/15)/numCols;
		float bulbWidth = (NGUIScreenWidth - NGUIScreenWidth/15)/numCols;
		
		// The container is a square sized from the screen width, a little wider than the grid it
		// frames (19/20 against 14/15 of the width).
		Grid_Container.GetComponent<UISprite>().width = (int)(NGUIScreenWidth - NGUIScreenWidth/20);
		Grid_Container.GetComponent<UISprite>().height = (int)(NGUIScreenWidth - NGUIScreenWidth/20);
		
		//remove childs from grid
		foreach(Transform child in Grid.transform)
		{
		  Destroy(child.gameObject);
		}
		Grid.GetComponent<UIGrid>().Reposition();
		// Destroy takes effect only at the end of the frame, and until then the old bulbs, with
		// the same names, would still be found by FindChild; this wait lets them go before new
		// ones are added.
		yield return new WaitForEndOfFrame();
		
		for (int row=1; row<=numRows; row++)
		{
			for (int col=1; col<=numCols; col++)
			{
				
				// Children are added row by row; maxPerLine set to numCols below wraps them into
				// rows of that length.
				BulbType bulbType = bulbGrid[col-1,row-1];
				GameObject newObject = null;

				switch (bulbType)
				{
				    case BulbType.Cross:  
                        newObject = NGUITools.AddChild(Grid, Bulb_Cross);
				        break;     		
				    case BulbType.X:    
                        newObject = NGUITools.AddChild(Grid, Bulb_X);					
				        break;     
				    case BulbType.HorizontalSimple:  
                        newObject = NGUITools.AddChild(Grid, Bulb_HorizontalSimple);
				        break;     		
				    case BulbType.VerticalSimple:    
                        newObject = NGUITools.AddChild(Grid, Bulb_VerticalSimple);
				        break;     
				    case BulbType.HorizontalLarge:  
                        newObject = NGUITools.AddChild(Grid, Bulb_HorizontalLarge);
				        break;     		
				    case BulbType.VerticalLarge:    
                        newObject = NGUITools.AddChild(Grid, Bulb_VerticalLarge);
				        break; 
                    case BulbType.Round:    
                        newObject = NGUITools.AddChild(Grid, Bulb_Round);
				        break; 
				}
				
				
                // This name is the only link from a clicked object back to its coordinates;
                // ObjectOnClick and all the toggle methods parse or build it.
                newObject.name = col + ":" + row;
				
				newObject.GetComponent<UISprite>().height = (int)bulbWidth;
				newObject.GetComponent<UISprite>().width = (int)bulbWidth;
				
				// Indices 1 and 2 assume the prefab yields at least three sprites, the first being
				// the root's own, which is sized just above.
				UISprite[] bulbSprites = newObject.GetComponentsInChildren<UISprite>();
				bulbSprites[1].height = (int)bulbWidth; bulbSprites[1].width = (int)bulbWidth;
				bulbSprites[2].height = (int)bulbWidth; bulbSprites[2].width = (int)bulbWidth;
                // StepOfSolution 0 clears any hint marking until ShowHints sets it again.
                newObject.GetComponent<MyBulbManager>().IsOn = bulbOn[col-1,row-1];
				newObject.GetComponent<MyBulbManager>().StepOfSolution = 0;
				newObject.GetComponent<MyBulbManager>().bulbType = bulbType;
				UIEventListener.Get(newObject).onClick = ObjectOnClick;	
			}
		}
		
		// Cells are square, using the width for both sides.
		Grid.GetComponent<UIGrid>().cellWidth = cellWidth;
		Grid.GetComponent<UIGrid>().cellHeight = cellWidth;
		Grid.GetComponent<UIGrid>().maxPerLine = numCols;
		Grid.GetComponent<UIGrid>().Reposition();
		yield return new WaitForEndOfFrame();
		
		// Reset only after the grid is laid out, so a restart counts clicks again from 0.
		Count = 0;
		CountLabel.text = Count.ToString();
	}	
	
	/// <summary>
	/// A zero-duration tween first drops the container's alpha to 0, then a one-second tween fades
	/// it back to 1, so each new or restarted grid fades in.
	/// </summary>
	IEnumerator ShowQuestionAnimation()
	{
		TweenAlpha animation = TweenAlpha.Begin(Grid_Container, 0.0f, 0.0f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);
		
		animation = TweenAlpha.Begin(Grid_Container, 1.0f, 1.0f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);
		
		yield return new WaitForSeconds(1f);
	}
	
	
	/// <summary>
	/// Recovers the coordinates from the clicked object's "col:row" name, applies the pattern of
	/// its bulb type and checks for a win after every click; the sound and the Count update come
	/// first whatever the outcome.
	/// </summary>
	void ObjectOnClick(GameObject ReceivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundTurnOn();
		Count++;
		CountLabel.text = Count.ToString();
		string[] coordObj = ReceivedGO.name.Split(':');
		int col = int.Parse(coordObj[0]);
		int row = int.Parse(coordObj[1]);
		BulbType bulbType = ReceivedGO.GetComponent<MyBulbManager>().bulbType;	
		switch (bulbType)
		{
			case BulbType.Cross:
				BulbCrossOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
			case BulbType.X:
				BulbXOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
			case BulbType.HorizontalSimple:
				BulbHorizontalSimpleOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
			case BulbType.VerticalSimple:
				BulbVerticalSimpleOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
			case BulbType.HorizontalLarge:
				BulbHorizontalLargeOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
			case BulbType.VerticalLarge:
				BulbVerticalLargeOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
			case BulbType.Round:
				BulbRoundOnClick(col, row);
                if (VerifyAnswer())
                    ShowEndLevelDialogBox();
				break;
		}
		
	}

	/// <summary>
	/// Flips the bulb and whichever of its four diagonal neighbours lie inside the grid. On a 3x3
	/// grid a click on 1:1 flips only 1:1 and 2:2, while a click on 2:2 flips 2:2, 1:1, 3:3, 3:1
	/// and 1:3.
	/// </summary>
	void BulbXOnClick(int col, int row)
	{
		GameObject childGO;
		
		//from object
		string gridElementToGet = col + ":" + row;
		childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
		
		//middle - col-1:row-1
		if (col > 1 && row > 1)
        {       
		    gridElementToGet = (col - 1) + ":" + (row - 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject; 
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//middle - col+1:row+1
        if (col < QuestionManager.numCols && row < QuestionManager.numRows)
        {
		    gridElementToGet = (col + 1) + ":" + (row + 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//middle - col+1:row-1
        if (row > 1 && col < QuestionManager.numCols)
        {
		    gridElementToGet = (col + 1) + ":" + (row - 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//middle - col-1:row+1
        if (row < QuestionManager.numRows && col > 1)
        {
		    gridElementToGet = (col - 1) + ":" + (row + 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
	}
		
	/// <summary>
	/// Flips the bulb and its orthogonal neighbours that exist: at corner 1:1 that is 1:1, 2:1 and
	/// 1:2, and in the middle five bulbs.
	/// </summary>
	void BulbCrossOnClick(int col, int row)
	{
		GameObject childGO;
		
		//from object
		string gridElementToGet = col + ":" + row;
		childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
		
		//left - col-1:row
		if (col > 1)
        {
		    gridElementToGet = (col - 1) + ":" + row;
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//right - col+1:row
        if (col < QuestionManager.numCols)
        {
		    gridElementToGet = (col + 1) + ":" + row;
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//top - col:row-1
        if (row > 1)
        {
		    gridElementToGet = col + ":" + (row - 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//bottom - col:row+1
        if (row < QuestionManager.numRows)
        {
		    gridElementToGet = col + ":" + (row + 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
	}
	
	/// <summary>
	/// The clicked bulb is flipped here and again inside each helper, three times in all, so it
	/// ends flipped once, like its eight neighbours, which BulbCrossOnClick and BulbXOnClick each
	/// flip once.
	/// </summary>
	void BulbRoundOnClick(int col, int row)
	{
        GameObject childGO;
		
		//from object
		string gridElementToGet = col + ":" + row;
		childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        
        BulbCrossOnClick(col, row);
        BulbXOnClick(col, row);
	}
	
	/// <summary>
	/// Flips the bulb and its left and right neighbours when they exist; the rows above and below
	/// are left alone.
	/// </summary>
	void BulbHorizontalSimpleOnClick(int col, int row)
	{
		GameObject childGO;
		
		//from object
		string gridElementToGet = col + ":" + row;
		childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
		
		//left - col-1:row
		if (col > 1)
        {
		    gridElementToGet = (col - 1) + ":" + row;
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//right - col+1:row
        if (col < QuestionManager.numCols)
        {
		    gridElementToGet = (col + 1) + ":" + row;
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
	}
	
	/// <summary>
	/// Flips the bulb and the ones directly above and below it, within the grid.
	/// </summary>
	void BulbVerticalSimpleOnClick(int col, int row)
	{
		GameObject childGO;
		
		//from object
		string gridElementToGet = col + ":" + row;
		childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
		
		//top - col:row-1
        if (row > 1)
        {
		    gridElementToGet = col + ":" + (row - 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
		
		//bottom - col:row+1
        if (row < QuestionManager.numRows)
        {
		    gridElementToGet = col + ":" + (row + 1);
		    childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
		    childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
        }
	}
	
	/// <summary>
	/// Flips every bulb in the clicked row, the clicked one included, so on a 4-column grid one
	/// click flips 4 bulbs.
	/// </summary>
	void BulbHorizontalLargeOnClick(int col, int row)
	{
		GameObject childGO;
		//from object
		for (int colToChange=1; colToChange <= QuestionManager.numCols; colToChange++)
		{
			string gridElementToGet = colToChange + ":" + row;
			childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
			childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
		}
	}

	/// <summary>
	/// Flips every bulb in the clicked column, from row 1 to numRows.
	/// </summary>
	void BulbVerticalLargeOnClick(int col, int row)
	{
		GameObject childGO;
		//from object
		for (int rowToChange=1; rowToChange <= QuestionManager.numRows; rowToChange++)
		{
			string gridElementToGet = col + ":" + rowToChange;
			childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
			childGO.GetComponent<MyBulbManager>().IsOn = !childGO.GetComponent<MyBulbManager>().IsOn;
		}
	}


    /// <summary>
    /// A level counts as solved only when every bulb is on; the scan stops at the first one that is
    /// off.
    /// </summary>
    bool VerifyAnswer()
    {
		GameObject childGO;
		for (int row=1; row<=QuestionManager.numRows; row++)
		{
			for (int col=1; col<=QuestionManager.numCols; col++)
			{
                string gridElementToGet = col.ToString() + ":" + row.ToString();
        		childGO = Grid.transform.FindChild(gridElementToGet).gameObject;
        		if (!childGO.GetComponent<MyBulbManager>().IsOn)
                {
                    return false;
                }

			}
		}
        return true;
        
	}
	
	/// <summary>
	/// Digit to type, the inverse of getBulbTypeInInt; any digit outside 1 to 7 gives Empty. The
	/// two tables must stay in step, since the dump writes with one and ShowQuestion reads with the
	/// other.
	/// </summary>
	BulbType getBulbType(int bulbTypeInInt)
	{
		switch (bulbTypeInInt)
		{
			case 1:
				return BulbType.Cross;
			case 2:
				return BulbType.X;
			case 3:
				return BulbType.Round;
			case 4:
				return BulbType.HorizontalSimple;
			case 5:
				return BulbType.HorizontalLarge;
			case 6:
				return BulbType.VerticalSimple;
			case 7:
				return BulbType.VerticalLarge;
			default:
				return BulbType.Empty;
		}
	}
		
	/// <summary>
	/// Type to digit; Empty and any other value give 0.
	/// </summary>
	int getBulbTypeInInt(BulbType bulbType)
	{
		switch (bulbType)
		{
			case BulbType.Cross:
				return 1;
			case BulbType.X:
				return 2;
			case BulbType.Round:
				return 3;
			case BulbType.HorizontalSimple:
				return 4;
			case BulbType.HorizontalLarge:
				return 5;
			case BulbType.VerticalSimple:
				return 6;
			case BulbType.VerticalLarge:
				return 7;
		    default:
				return 0;
		}
	}
	
	/// <summary>
	/// The dialog is handed SelectNextLevel as its delegate, and that delegate drives what comes
	/// after the level.
	/// </summary>
	void ShowEndLevelDialogBox()
	{
		MyEndLevelDialogBoxManager _dialogBoxManager = EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>();
		_dialogBoxManager.dialogBoxDelegate = SelectNextLevel;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndLevelDialogBox);
	}
	
	/// <summary>
	/// Chooses what follows a solved level from database counts. If solved levels reach the stage's
	/// total and QuestionManager's stage check returns false, the saved position resets to level 1
	/// and the end-stage dialog opens; otherwise the stage's last level resets to 1 and goes back,
	/// and any other level advances. With 10 levels and level 4 just solved, level 5 is saved and
	/// StartLevel loads it.
	/// </summary>
	void SelectNextLevel()
	{
        int numberOfLevelInStage = MyDatabaseManager.LoadNumberOfLevelsFromDB(QuestionManager.category, QuestionManager.stage);
        int numberOfSolvedLevelsInStage = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(QuestionManager.category, QuestionManager.stage);
		if (numberOfSolvedLevelsInStage >= numberOfLevelInStage && (!QuestionManager.VerifyIfSolvedStageFromDB()))
		{
			MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
			ShowEndStageDialogBox();
			return;	
		}
		
        if (numberOfLevelInStage <= QuestionManager.level)
        {
        	MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
        	GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
        }
        else
        {
			MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, (QuestionManager.level+1));
			// Must come before StartLevel, which reads the level from PlayerPrefs, not from
			// QuestionManager.
			MyPlayerPrefsManager.saveLevelToPlay(QuestionManager.level+1);
			StartLevel();
        }
	}

	
	void ShowEndStageDialogBox()
	{
		MyEndStageDialogBoxManager _dialogBoxManager = EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>();
		_dialogBoxManager.dialogBoxDelegate = SelectNextStage;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndStageDialogBox);
	}
	
	/// <summary>
	/// Same pattern one tier up: when solved stages reach the category's total and the category
	/// check returns false, the end-category dialog opens; otherwise the stage chooser is shown.
	/// </summary>
	void SelectNextStage()
	{
        int numberOfStages = MyDatabaseManager.LoadNumberOfStagesFromDB(QuestionManager.category);
        int numberOfSolvedStages = MyDatabaseManager.GetNumberOfSolvedStagesFromDB(QuestionManager.category);
		if (numberOfSolvedStages >= numberOfStages && (!QuestionManager.VerifyIfSolvedCategoryFromDB()))
		{
			ShowEndCategoryDialogBox();
			return;	
		}
		
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen); 
	}
	
	void ShowEndCategoryDialogBox()
	{
		MyEndCategoryDialogBoxManager _dialogBoxManager = EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>();
		_dialogBoxManager.dialogBoxDelegate = SelectNextCategory;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndCategoryDialogBox);
	}
	
	/// <summary>
	/// Top tier: when solved categories reach the total and the game check returns false, the
	/// end-game dialog opens; otherwise the category chooser is shown.
	/// </summary>
	void SelectNextCategory()
	{
        int numberOfCategories = MyDatabaseManager.LoadNumberOfCategoriesFromDB();
        int numberOfSolvedCategories = MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB();
		if (numberOfSolvedCategories >= numberOfCategories && (!QuestionManager.VerifyIfSolvedGameFromDB()))
		{
			ShowEndGameDialogBox();
			return;	
		}
		
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen); 
	}
	
	void ShowEndGameDialogBox()
	{
		MyEndGameDialogBoxManager _dialogBoxManager = EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>();
		_dialogBoxManager.dialogBoxDelegate = SelectNextGame;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndGameDialogBox);
	}
	
	/// <summary>
	/// Ends the chain by returning to the start screen.
	/// </summary>
	void SelectNextGame()
	{
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.StartScreen); 
	}
	
	/// <summary>
	/// Delegate of the not-enough-coins message.
	/// </summary>
	void ShowCoinShop()
	{
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
	
	
	void RefreshCategoryText()
	{
		CategoryLabel.text = Localization.Get("AppName");
	}
	
	/// <summary>
	/// Built from PlayerPrefs, not from QuestionManager, for example "Level: 1-2-5" after the
	/// localized word.
	/// </summary>
	void RefreshLevelText()
	{
		LevelLabel.text = Localization.Get("Level") + ": " + MyPlayerPrefsManager.loadCategoryToPlay() + "-" + MyPlayerPrefsManager.loadStageToPlay() + "-" + MyPlayerPrefsManager.loadLevelToPlay();
	}
	
	/// <summary>
	/// Reads the stored balance, so it must run after saveCoin to show the new value.
	/// </summary>
	void RefreshCoinText()
	{
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}
	
}
