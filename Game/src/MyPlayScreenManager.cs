/*
 * Runs the play screen of a bulb-toggling grid puzzle. On enable it reads the category, stage and
 * level from player prefs, has QuestionManager load that puzzle, and rebuilds the grid of bulb
 * objects from the puzzle string. Each bulb is named "col:row" (1-based), and the click handlers,
 * the hint display and the win check all find bulbs by that name. A click toggles a type-specific
 * pattern of bulbs; when every bulb is on, a chain of end-level, end-stage, end-category and
 * end-game dialogs runs, each passing a callback that picks the next level or screen. Hints cost
 * coins and are saved through QuestionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyPlayScreenManager : MonoBehaviour {

	/// <summary>
	/// Source of the current puzzle: its grid string, size, answer cells, used-hint count and
	/// category/stage/level, read throughout this class.
	/// </summary>
	public MyQuestionManager QuestionManager;
	
	/// <summary>
	/// Grid_Container is the sized and faded frame; Grid is the UIGrid parent that holds the bulb
	/// instances; the Bulb_ fields are the prefabs cloned for each bulb type.
	/// </summary>
	public GameObject Grid_Container;
	public GameObject Grid;
	public GameObject Bulb_Cross;
	public GameObject Bulb_X;
	public GameObject Bulb_Round;
	public GameObject Bulb_HorizontalSimple;
	public GameObject Bulb_HorizontalLarge;
	public GameObject Bulb_VerticalSimple;
	public GameObject Bulb_VerticalLarge;
	
	public GameObject RestartButton;
	public GameObject HintButton;
	
	/// <summary>
	/// Each dialog object must carry the matching dialog manager component, because its callback is
	/// assigned before the dialog is opened.
	/// </summary>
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
	/// How many answer cells are revealed; ShowHints marks the first NumerOfUsedHints entries of
	/// the answer lists, and ExecuteHint caps it at their length.
	/// </summary>
	private int NumerOfUsedHints;
	/// <summary>
	/// Clicks since the grid was last built; reset by ShowQuestion, so a restart or a bought hint
	/// zeroes it.
	/// </summary>
	private int Count;
	/// <summary>
	/// Cleared together with Count whenever the grid is rebuilt.
	/// </summary>
	private string answersInStringForDB = string.Empty;
	private bool newAnswerForDB = true;
	
	// Use this for initialization
	void Awake ()
	{
		// Wired once in Awake, while OnEnable runs on every activation, so the screen reloads its
		// level each time it is shown without adding listeners again.
		UIEventListener.Get(RestartButton).onClick = RestartButtonOnClick;
		UIEventListener.Get(HintButton).onClick = HintButtonNewOnClick;
	}
	
	void OnEnable()
	{
	 	StartLevel();
	}
	
	void RestartButtonOnClick (GameObject receivedGO)
	{
		// Rebuilding the grid restores every bulb to its loaded on/off state; NumerOfUsedHints is
		// kept, so the hints already bought are shown again.
		StartCoroutine( ShowQuestion() );
		StartCoroutine( ShowHints() );
		StartCoroutine( ShowQuestionAnimation() );
	}
	
	void HintButtonNewOnClick (GameObject receivedGO)
	{
		// Only opens the confirmation dialog; coins are spent later in ExecuteHint, which the
		// dialog calls with the player's choice.
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		MyHintDialogBoxManager hintDialogBoxManager = HintDialogBox.GetComponent<MyHintDialogBoxManager>();
		hintDialogBoxManager.TitleText = Localization.Get("HintShowLetterTitle");
		hintDialogBoxManager.MessageText = string.Format(Localization.Get("HintShowLetterMessage"), MyGameConstants.COIN_HINT_SHOW_LETTER.ToString() );
		hintDialogBoxManager.HintType = MyHintEnum.HINT_SHOW_LETTER;
		hintDialogBoxManager.dialogBoxDelegate = ExecuteHint;
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HintDialogBox);
	}
	
	/// <summary>
	/// Called by the hint dialog. With enough coins and an unrevealed answer cell left, it reveals
	/// one more cell, rebuilds the grid (which also resets the player's progress), charges the cost
	/// and saves the new hint count. If every cell is already revealed, nothing is charged; if
	/// coins are short, the message offers the coin shop.
	/// </summary>
	void ExecuteHint (bool execute)
	{
		if(!execute){
			// user choose don't buy coin to hint
			return;
		}
		
		// Read fresh from prefs rather than from the label, so the check uses the stored balance.
		int coin = MyPlayerPrefsManager.loadCoin ();
		
		if(coin >= MyGameConstants.COIN_HINT_SHOW_LETTER){
		
			if(NumerOfUsedHints < QuestionManager.answerCols.Count){
			
				// Incremented before the coroutines start, so the rebuilt grid already shows the
				// new hint.
				NumerOfUsedHints++;
			
				StartCoroutine( ShowQuestion() );
				
				StartCoroutine( ShowHints() );
				
				// The coins are deducted only on this branch, after the hint count has grown.
				MyPlayerPrefsManager.saveCoin (coin - MyGameConstants.COIN_HINT_SHOW_LETTER);
				
				RefreshCoinText ();
				
				QuestionManager.saveHints(NumerOfUsedHints);
				
			}else{
			
				MyMessageDialogBoxManager messageManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
				messageManager.MessageText = Localization.Get("AllOptionsCorrect");
				messageManager.dialogBoxDelegate = null;
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
			}
		
		}else{
			MyMessageDialogBoxManager messageManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
			messageManager.MessageText = Localization.Get("NoCoin");
			messageManager.dialogBoxDelegate = ShowCoinShop;
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
		}
	}
	
	/// <summary>
	/// Marks the first NumerOfUsedHints answer cells with their 1-based step number and pops each
	/// in with a scale tween from zero. It looks bulbs up by name, so it needs the grid that
	/// ShowQuestion builds; both are started in the same frame, and ShowQuestion is started first.
	/// </summary>
	IEnumerator ShowHints ()
	{
		// The waits pace the reveal: for each cell, 0.3 s before its pop and 0.2 s for the tween,
		// so three hints take 1.5 s.
		yield return new WaitForEndOfFrame();
		
		for(int pos=0; pos<NumerOfUsedHints; pos++)
		{
			// The answer lists hold grid coordinates in the same 1-based "col:row" form as the
			// bulb names; a position with no bulb makes FindChild return null and the access
			// throw.
			string bulbToSearch = QuestionManager.answerCols[pos].ToString() + ":" + QuestionManager.answerRows[pos].ToString();
			GameObject childGO = Grid.transform.FindChild(bulbToSearch).gameObject;
			
			yield return new WaitForSeconds(0.3f);
		
			childGO.GetComponent<MyBulbManager>().StepOfSolution = (pos + 1);
			
			TweenScale tween = TweenScale.Begin(childGO, 0.2f, new Vector3(1f, 1f, 1f));
			tween.from = new Vector3(0,0,0);
			tween.Play(true);
			
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Sets NumerOfUsedHints to zero, but LoadQuestionManagerFromDB then replaces it with the count
	/// saved for this level. The labels read the same prefs as the loader.
	/// </summary>
	void StartLevel()
	{
		NumerOfUsedHints = 0;
		
		LoadQuestionManagerFromDB ();
		RefreshCategoryText();
		RefreshLevelText();
		RefreshCoinText();

		StartCoroutine( ShowQuestion() );
		StartCoroutine( ShowQuestionAnimation() );
		StartCoroutine( ShowHints() );
	}
	
	void LoadQuestionManagerFromDB ()
	{
		int category = MyPlayerPrefsManager.loadCategoryToPlay();
		int stage = MyPlayerPrefsManager.loadStageToPlay();
		int level = MyPlayerPrefsManager.loadLevelToPlay();
		
		// Records this level as the last one played before loading it, so the saved position
		// follows whatever the prefs select.
		MyDatabaseManager.SaveLastPlayLevelToDB (category, stage, level);
		
		QuestionManager.loadQuestion (category, stage, level);
		NumerOfUsedHints = QuestionManager.NumberOfUsedHints;
	}

	 bool IsTrue(string str)
	 {
	   if(str.Equals("T") || str.Equals("t")){
	   		return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Parses QuestionManager.question into type and on/off arrays, clears the old bulbs, then
	/// instantiates one prefab per cell and sizes everything from the screen width. The string has
	/// rows separated by '|' and cells by ':'; each cell is a type digit followed by an on flag.
	/// For example, with two columns and two rows, "1T:2F|4t:7F" gives cell 1:1 Cross on, 2:1 X
	/// off, 1:2 HorizontalSimple on and 2:2 VerticalLarge off.
	/// </summary>
	IEnumerator ShowQuestion ()
	{
		string bulbGridInString = QuestionManager.question;
		
		int numCols = QuestionManager.numCols;
		int numRows = QuestionManager.numRows;
		
		// The string needs at least numRows segments, each with at least numCols cells of two or
		// more characters; otherwise the indexing or Substring throws, and a non-digit first
		// character makes int.Parse throw.
		string[] rows = bulbGridInString.Split('|');
		BulbType[,] bulbGrid = new BulbType[numCols,numRows];
		bool[,] bulbOn = new bool[numCols,numRows];
		
		for(int row=0; row<numRows; row++)
		{
			string[] cols = rows[row].Split(':');
			
			for(int col=0; col<numCols; col++)
			{
				bulbGrid[col, row] = getBulbType(int.Parse( cols[col].Substring(0,1) ) );
				
				// Only "T" or "t" counts as on; any other flag character leaves the bulb off.
				bulbOn[col, row] = IsTrue(cols[col].Substring(1,1));
			}
		}
		
		// Converts pixels to NGUI units for a 768-unit-tall screen. On 1024x768, ratio is 1, so
		// the width is 1024; with 4 columns each cell is (1024 - 146.3) / 4 = 219.4, and the
		// container is 1024 - 113.8 = 910 units square.
		float ratio = 768f/Screen.height;
		float NGUIScreenWidth = Mathf.Ceil(Screen.width * ratio);
		
		float cellWidth = (NGUIScreenWidth - NGUIScreenWidth/7f)/numCols;
		float bulbWidth = (NGUIScreenWidth - NGUIScreenWidth/7f)/numCols;
		
		Grid_Container.GetComponent<UISprite>().width = (int) (NGUIScreenWidth - NGUIScreenWidth/9f);
		Grid_Container.GetComponent<UISprite>().height = (int) (NGUIScreenWidth - NGUIScreenWidth/9f);

		// Destroy takes effect only at the end of the frame, so the wait below lets the old bulbs
		// leave before new ones with the same names are added and looked up.
		foreach(Transform child in Grid.transform)
		{
			GameObject.Destroy( child.gameObject );
		}
		Grid.GetComponent<UIGrid>().Reposition();
		
		yield return new WaitForEndOfFrame();
		
		// The loops run row by row, so children are added in row-major order. That matches the
		// UIGrid layout of maxPerLine = numCols, placing each named bulb at its own column and
		// row.
		for(int row=1; row<=numRows; row++)
		{
			for(int col=1; col<=numCols; col++)
			{				
				BulbType bulbType = bulbGrid[col-1, row-1];
				
				GameObject newObject = null;
				
				switch(bulbType)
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
		        
		        // This name is the only link from a bulb object back to its coordinates;
		        // ObjectOnClick parses it and every toggle method searches for it.
		        newObject.name = col.ToString() + ":" + row.ToString();
		        
		        newObject.GetComponent<UISprite>().height = (int)bulbWidth;
				newObject.GetComponent<UISprite>().width = (int)bulbWidth;
				
				// GetComponentsInChildren includes the bulb's own sprite at index 0, so indices 1
				// and 2 are child sprites; each bulb prefab needs at least three.
				UISprite[] sprites = newObject.GetComponentsInChildren<UISprite>();
				
				sprites[1].height = (int)bulbWidth;
				sprites[1].width = (int)bulbWidth;
				
				sprites[2].height = (int)bulbWidth;
				sprites[2].width = (int)bulbWidth;
		        
				newObject.GetComponent<MyBulbManager>().IsOn = bulbOn[col-1, row-1];
				newObject.GetComponent<MyBulbManager>().StepOfSolution = 0;
				newObject.GetComponent<MyBulbManager>().bulbType = bulbType;

				UIEventListener.Get(newObject).onClick = ObjectOnClick;
			}
		}
		
		// Cell height is set to the width, so cells are square and the grid's height grows with
		// numRows.
		Grid.GetComponent<UIGrid>().cellWidth = cellWidth;
		Grid.GetComponent<UIGrid>().cellHeight = cellWidth;
		
		Grid.GetComponent<UIGrid>().maxPerLine = numCols;
		Grid.GetComponent<UIGrid>().Reposition();
		
		// Counters are reset only after the layout frame, which is when the new grid is in place.
		yield return new WaitForEndOfFrame();
		
		Count = 0;
		CountLabel.text = Count.ToString();
		
		answersInStringForDB = string.Empty;
		newAnswerForDB = true;
		
	}
	
	/// <summary>
	/// The zero-duration tween sets the container's alpha to 0 at once; the second tween then fades
	/// it to 1 over one second.
	/// </summary>
	IEnumerator ShowQuestionAnimation ()
	{
		TweenAlpha animation1 = TweenAlpha.Begin(Grid_Container, 0.0f, 0f);
		animation1.style = UITweener.Style.Once;
		animation1.Play(true);
		
		animation1 = TweenAlpha.Begin(Grid_Container, 1f, 1f);
		animation1.style = UITweener.Style.Once;
		animation1.Play(true);

		yield return new WaitForSeconds(1);
		
	}
	
	/// <summary>
	/// Handles a click on any bulb: it counts the move, recovers the coordinates from the bulb's
	/// name, toggles the pattern for the bulb's type, then checks for a win. A bulb type that
	/// matches no case is not toggled and not checked.
	/// </summary>
	void ObjectOnClick (GameObject ReceivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundTurnOn();
		
		Count++;
		CountLabel.text = Count.ToString();
		
		string[] position = ReceivedGO.name.Split(':');
		
		int col = int.Parse(position[0]);
		int row = int.Parse(position[1]);
		
		BulbType bulbType = ReceivedGO.GetComponent<MyBulbManager>().bulbType;

		switch(bulbType)
        {
            case BulbType.Cross:
            	BulbCrossOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
            case BulbType.X:
            	BulbXOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
            case BulbType.HorizontalSimple:
            	BulbHorizontalSimpleOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
            case BulbType.VerticalSimple:
            	BulbVerticalSimpleOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
            case BulbType.HorizontalLarge:
            	BulbHorizontalLargeOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
            case BulbType.VerticalLarge:
            	BulbVerticalLargeOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
            case BulbType.Round:
            	BulbRoundOnClick(col, row);
            	if(VerifyAnswer())
            	{
            		ShowEndLevelDialogBox();	
            	}
            break;
         }
	}
	
	/// <summary>
	/// Toggles the clicked bulb and each of its four diagonal neighbors that lie inside the grid;
	/// on a corner only one diagonal exists, so two bulbs change.
	/// </summary>
	void BulbXOnClick(int col, int row)
	{
		GameObject neighbor;
		
		string name = col.ToString() + ":" + row.ToString();
		
		neighbor = Grid.transform.FindChild(name).gameObject;
		neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		
		//TOP-LEFT
		if(col>1 && row>1)
		{
			// The bounds tests use 1-based coordinates: 1 is the first column or row, numCols or
			// numRows the last.
			name = (col-1).ToString() + ":" + (row-1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//BOTTOM-RIGHT
		if(col<QuestionManager.numCols && row<QuestionManager.numRows)
		{
			name = (col+1).ToString() + ":" + (row+1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//TOP-RIGHT
		if(row>1 && col<QuestionManager.numCols)
		{
			name = (col+1).ToString() + ":" + (row-1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//BOTTOM-LEFT
		if(row<QuestionManager.numRows && col>1)
		{
			name = (col-1).ToString() + ":" + (row+1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
	}
	
	/// <summary>
	/// Toggles the clicked bulb and its left, right, upper and lower neighbors that exist, so 5
	/// bulbs in the interior, 4 on an edge and 3 in a corner.
	/// </summary>
	void BulbCrossOnClick(int col, int row)
	{
		GameObject neighbor;
		
		string name = col.ToString() + ":" + row.ToString();
		
		neighbor = Grid.transform.FindChild(name).gameObject;
		neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		
		//LEFT
		if(col > 1)
		{
			name = (col-1).ToString() + ":" + row.ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//RIGHT
		if(col < QuestionManager.numCols)
		{
			name = (col+1).ToString() + ":" + row.ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//TOP
		if(row > 1)
		{
			name = (col).ToString() + ":" + (row-1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//BOTTOM
		if(row < QuestionManager.numRows)
		{
			name = (col).ToString() + ":" + (row+1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
	}
	
	
	/// <summary>
	/// The center is toggled here, again inside BulbCrossOnClick and again inside BulbXOnClick:
	/// three flips, so a center that was off ends on. Every in-grid bulb of the 3x3 block changes
	/// once.
	/// </summary>
	void BulbRoundOnClick(int col, int row)
	{
		GameObject neighbor;
		
		string name = col.ToString() + ":" + row.ToString();
		
		//CENTER
		neighbor = Grid.transform.FindChild(name).gameObject;
		neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		
		// Both helpers toggle the center, which is why the explicit toggle above is needed to keep
		// an odd count.
		BulbCrossOnClick(col, row);
		BulbXOnClick(col, row);
	}
	
	/// <summary>
	/// Toggles the clicked bulb and whichever of its left and right neighbors exist.
	/// </summary>
	void BulbHorizontalSimpleOnClick(int col, int row)
	{
		GameObject neighbor;
		
		string name = col.ToString() + ":" + row.ToString();
		
		//CENTER
		neighbor = Grid.transform.FindChild(name).gameObject;
		neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		
		//LEFT
		if(col > 1)
		{
			name = (col-1).ToString() + ":" + row.ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}

		//RIGHT
		if(col < QuestionManager.numCols)
		{
			name = (col+1).ToString() + ":" + row.ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
	}
	
	/// <summary>
	/// Toggles the clicked bulb and whichever of its upper and lower neighbors exist.
	/// </summary>
	void BulbVerticalSimpleOnClick(int col, int row)
	{
		GameObject neighbor;
		
		string name = col.ToString() + ":" + row.ToString();
		
		//CENTER
		neighbor = Grid.transform.FindChild(name).gameObject;
		neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		
		//TOP
		if(row > 1)
		{
			name = (col).ToString() + ":" + (row-1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
		
		//BOTTOM
		if(row < QuestionManager.numRows)
		{
			name = (col).ToString() + ":" + (row+1).ToString();
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
	}

	/// <summary>
	/// Toggles every bulb in the clicked bulb's row, the clicked bulb included; only row decides
	/// the result.
	/// </summary>
	void BulbHorizontalLargeOnClick(int col, int row)
	{
		GameObject neighbor;
		
		for(int c=1; c<=QuestionManager.numCols; c++)
		{
			string name = c.ToString() + ":" + row.ToString();
			
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
	}
	
	/// <summary>
	/// Toggles every bulb in the clicked bulb's column, the clicked bulb included; only col decides
	/// the result.
	/// </summary>
	void BulbVerticalLargeOnClick(int col, int row)
	{
		GameObject neighbor;
		
		for(int r=1; r<=QuestionManager.numRows; r++)
		{
			string name = col.ToString() + ":" + r.ToString();
			
			neighbor = Grid.transform.FindChild(name).gameObject;
			neighbor.GetComponent<MyBulbManager>().IsOn = !neighbor.GetComponent<MyBulbManager>().IsOn;
		}
	}
	
	/// <summary>
	/// The puzzle is solved only when every bulb is on; the scan stops at the first bulb that is
	/// off.
	/// </summary>
	bool VerifyAnswer()
	{
		for(int row=1; row<=QuestionManager.numRows; row++)
		{
			for(int col=1; col<=QuestionManager.numCols; col++)
			{				
				string name = col.ToString() + ":" + row.ToString();
				
				GameObject bulb = Grid.transform.FindChild(name).gameObject;
			
				if(!bulb.GetComponent<MyBulbManager>().IsOn)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	
	/// <summary>
	/// Maps the cell digit from the puzzle string to a bulb type; 0, 8 and 9 give Empty.
	/// </summary>
	BulbType getBulbType (int bulbTypeInInt)
	{
		switch(bulbTypeInInt)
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
            break;
        }
        return BulbType.Empty;
	}
	
	/// <summary>
	/// Inverse of getBulbType for the seven bulb types; Empty and any other value give 0.
	/// </summary>
	int getBulbTypeInInt (BulbType bulbType)
	{
		switch(bulbType)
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
            break;
        }
        return 0;
	}
	
	void ShowEndLevelDialogBox ()
	{		
		MyEndLevelDialogBoxManager dialogBoxManager = EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>();
		dialogBoxManager.dialogBoxDelegate = SelectNextLevel;
	
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndLevelDialogBox);
	}
	
	/// <summary>
	/// Callback of the end-level dialog, choosing between a newly finished stage, a return when
	/// this was the stage's last level, and the next level.
	/// </summary>
	void SelectNextLevel()
	{
		int numberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB(QuestionManager.category, QuestionManager.stage);
		int numberOfSolvedLevels = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(QuestionManager.category, QuestionManager.stage);
		
		// The first branch needs every level of the stage solved while the stage is not yet
		// recorded as solved, so a replay of a finished stage falls through to the other branches.
		if(numberOfSolvedLevels >= numberOfLevels && !QuestionManager.VerifyIfSolvedStageFromDB()){
			// YOU REACHED A NEW STAGE!
			MyDatabaseManager.SaveLastPlayLevelToDB (QuestionManager.category, QuestionManager.stage, 1);
			ShowEndStageDialogBox();
			
		}else if(numberOfLevels <= QuestionManager.level){
			// GO BACK!
			MyDatabaseManager.SaveLastPlayLevelToDB (QuestionManager.category, QuestionManager.stage, 1);
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
			
		}else{
			// NEXT LEVEL!
			MyDatabaseManager.SaveLastPlayLevelToDB (QuestionManager.category, QuestionManager.stage, (QuestionManager.level+1));
			// The level is saved to prefs before StartLevel because StartLevel reads the level to
			// play from prefs. With 10 levels and level 4 just solved, level 5 loads here.
			MyPlayerPrefsManager.saveLevelToPlay (QuestionManager.level+1);
			StartLevel ();
		}
	}
	

	void ShowEndStageDialogBox ()
	{		
		MyEndStageDialogBoxManager dialogBoxManager = EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>();
		dialogBoxManager.dialogBoxDelegate = SelectNextStage;
	
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndStageDialogBox);
	}
	
	/// <summary>
	/// Callback of the end-stage dialog: it moves to the end-category dialog when all stages are
	/// solved and the category is not yet recorded as solved; otherwise it opens stage selection.
	/// </summary>
	void SelectNextStage()
	{
		int numberOfStages = MyDatabaseManager.LoadNumberOfStagesFromDB(QuestionManager.category);
		int numberOfSolvedStages = MyDatabaseManager.GetNumberOfSolvedStagesFromDB(QuestionManager.category);
		
		if(numberOfSolvedStages >= numberOfStages && !QuestionManager.VerifyIfSolvedCategoryFromDB()){
			// YOU REACHED A NEW CATEGORY!
			ShowEndCategoryDialogBox();
		}else{
			// GO BACK!
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
		}
	}
	
	void ShowEndCategoryDialogBox ()
	{		
		MyEndCategoryDialogBoxManager dialogBoxManager = EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>();
		dialogBoxManager.dialogBoxDelegate = SelectNextCategory;
	
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndCategoryDialogBox);
	}
	
	/// <summary>
	/// Same test one level up: all categories solved and the game not yet recorded as solved shows
	/// the end-game dialog; otherwise it opens category selection.
	/// </summary>
	void SelectNextCategory()
	{
		
		int numberOfCategories = MyDatabaseManager.LoadNumberOfCategoriesFromDB();
		int numberOfSolvedCategories = MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB();
		
		if(numberOfSolvedCategories >= numberOfCategories && !QuestionManager.VerifyIfSolvedGameFromDB()){
			// YOU FINISHED THE GAME!
			ShowEndGameDialogBox();
		}else{
			// GO BACK!
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
		}
	}
	
	void ShowEndGameDialogBox ()
	{		
		MyEndGameDialogBoxManager dialogBoxManager = EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>();
		dialogBoxManager.dialogBoxDelegate = SelectNextGame;
	
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndGameDialogBox);
	}
	
	void SelectNextGame()
	{
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.StartScreen);
	}
	
	/// <summary>
	/// Passed as the no-coin message's callback in ExecuteHint.
	/// </summary>
	void ShowCoinShop ()
	{		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
	
	void RefreshCategoryText()
	{
		CategoryLabel.text = Localization.Get("AppName");
	}
	
	void RefreshLevelText()
	{
		// Shows the position as category-stage-level, for example "Level: 1-2-5", read from the
		// same prefs the loader uses.
		LevelLabel.text = Localization.Get("Level") + ": " + MyPlayerPrefsManager.loadCategoryToPlay() + "-" + MyPlayerPrefsManager.loadStageToPlay() + "-" + MyPlayerPrefsManager.loadLevelToPlay();
	}
	
	void RefreshCoinText()
	{
		// Reads the stored balance each time, so the label reflects the save made in ExecuteHint.
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}
}
