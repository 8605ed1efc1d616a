/*
 * Runs the category-selection screen. Awake wires five buttons to handlers; each handler plays a
 * click, saves its category number to preferences and opens the stage screen. OnEnable refreshes
 * the top-bar titles and coin count every time the screen is shown. Start opens the help dialog on
 * the first visit only.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class MyChooseCategoryManager : MonoBehaviour
{
	
	public GameObject Category1Button;
	public GameObject Category2Button;
	public GameObject Category3Button;
	public GameObject Category4Button;
	public GameObject Category5Button;

	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	

	#region MonoBehaviour functions

	/// <summary>
	/// UIEventListener.Get attaches or reuses a listener on each button, and assigning onClick with
	/// = replaces any handler set earlier.
	/// </summary>
	private void Awake()
	{
		UIEventListener.Get(Category1Button).onClick = Category1ButtonOnClick;
		UIEventListener.Get(Category2Button).onClick = Category2ButtonOnClick;
		UIEventListener.Get(Category3Button).onClick = Category3ButtonOnClick;
		UIEventListener.Get(Category4Button).onClick = Category4ButtonOnClick;
		UIEventListener.Get(Category5Button).onClick = Category5ButtonOnClick;

	}
	
	private void Start()
	{
		// A stored 0 marks the first visit. Saving 1 right after opening the dialog keeps it from
		// opening on later starts.
		if(MyPlayerPrefsManager.loadZeroIfFirstTimeHelp() == 0)
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HelpDialogBox);
			MyPlayerPrefsManager.saveZeroIfFirstTimeHelp(1);
		}

	}
	
	/// <summary>
	/// OnEnable runs on every activation, not just once, so the coin label picks up coins gained on
	/// other screens.
	/// </summary>
	private void OnEnable()
	{	
		RefreshTopBarText();
	}
	#endregion
	
	#region Private methods
	
	
	private void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseCategory");
		// The coin count is read from preferences at the moment the screen opens; it is not
		// updated while the screen stays open.
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
		
	}

	#endregion
	
	#region button functions
	/// <summary>
	/// The saved category is read back through loadCategoryToPlay by the stage and level screens,
	/// which filter their database queries with it.
	/// </summary>
	private void Category1ButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(1);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}
	
	private void Category2ButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(2);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}
	private void Category3ButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(3);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}
	private void Category4ButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(4);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}
	private void Category5ButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(5);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}
	private void Category6ButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(6);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}

	#endregion
}
