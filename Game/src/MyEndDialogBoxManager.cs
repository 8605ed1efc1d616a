using UnityEngine;

/// <summary>
/// What the end-of-level, stage, category and game dialogs share: on opening, each records the win
/// through RecordSolved; its Next button, and the back key through MyScreensLoader, closes it and
/// then calls dialogBoxDelegate, as MyHintDialogBoxManager does.
/// </summary>
public abstract class MyEndDialogBoxManager : MonoBehaviour
{
	public MyQuestionManager QuestionManager;
	public GameObject NextButton;
	public UILabel TopBarCoinLabel;

	public OnCompleteCommand dialogBoxDelegate = null;
	private bool clickDisabled;

	#region MonoBehaviour Function
	void Awake()
	{
		clickDisabled = true;

		if(NextButton != null)
		{
			UIEventListener.Get(NextButton).onClick = NextButtonOnClick;
		}
	}

	void OnEnable()
	{
		clickDisabled = false;
		RecordSolved();
	}
	#endregion

	/// <summary>
	/// Plays the dialog's sound, saves what was solved and credits its coins.
	/// </summary>
	protected abstract void RecordSolved();

	protected MySoundManager SoundManager
	{
		get{
			return GameObject.Find("SoundManager").GetComponent<MySoundManager>();
		}
	}

	protected void GiveCoins(int coins)
	{
		MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + coins);
		if(TopBarCoinLabel != null)
		{
			TopBarCoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
		}
	}

	public void NextButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true;

		//Play click sound...
		SoundManager.PlaySoundClick();

		//Go back to previous screen
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();

		//Return result to the Call-By
		if(dialogBoxDelegate != null) dialogBoxDelegate();
	}
}
