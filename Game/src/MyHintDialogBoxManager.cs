/*
 * Drives a confirm dialog for hints. Callers set HintType, TitleText and MessageText, which are
 * written straight into the UI, and set dialogBoxDelegate to receive the answer. OK and Cancel
 * both play a sound, go back a screen and then report true or false. clickDisabled is cleared each
 * time the dialog is enabled, so only the first click of each showing gets through.
 */
using UnityEngine;

public class MyHintDialogBoxManager : MonoBehaviour 
{
	public delegate void DialogBoxResultDelegate(bool response);



	public UISprite SolveHintIcon;
	public UISprite ShowLetterHintIcon;
	public UISprite RemoveLetterHintIcon;

	private MyHintEnum _HintType;
	public MyHintEnum HintType
	{
		set{
			_HintType = value;
			// Exactly one icon is enabled for each of the three hints; any other value leaves the
			// icons as they were.
			switch(_HintType)
			{
			case MyHintEnum.HINT_SOLVE_QUESTION:
				SolveHintIcon.enabled = true;
				ShowLetterHintIcon.enabled = false;
				RemoveLetterHintIcon.enabled = false;
				break;
			case MyHintEnum.HINT_SHOW_LETTER:
				SolveHintIcon.enabled = false;
				ShowLetterHintIcon.enabled = true;
				RemoveLetterHintIcon.enabled = false;
				break;
			case MyHintEnum.HINT_REMOVE_LETTER:
				SolveHintIcon.enabled = false;
				ShowLetterHintIcon.enabled = false;
				RemoveLetterHintIcon.enabled = true;
				break;
			}
		}
		get{
			return _HintType;
		}
	}

	public GameObject OkButton;
	public GameObject CancelButton;

	public UILabel UILabelTitle;
	private string _TitleText;
	public string TitleText
	{
			set{
				_TitleText = value;
				UILabelTitle.text = _TitleText;
			}
			get{
				return _TitleText;
			}
	}

	public UILabel UILabelMessage;
	private string _MessageText;
	public string MessageText
	{
			set{
				_MessageText = value;
				UILabelMessage.text = _MessageText;
			}
			get{
				return _MessageText;
			}
	}

	
	/// <summary>
	/// Never cleared here, so a delegate set for one showing still fires on the next unless the
	/// caller replaces it.
	/// </summary>
	public DialogBoxResultDelegate dialogBoxDelegate = null;
	private bool clickDisabled;

	#region MonoBehaviour Function
	void Awake () 
	{
		// Clicks stay blocked until OnEnable clears this flag; Unity calls OnEnable after Awake
		// each time the object becomes active.
		clickDisabled = true;

		if(OkButton != null)
		{
			UIEventListener.Get(OkButton).onClick = OkButtonOnClick;
		}
		if(CancelButton != null)
		{
			UIEventListener.Get(CancelButton).onClick = CancelButtonOnClick;
		}
	}

	void OnEnable() 
	{
		clickDisabled = false;
	}

	#endregion



	void OkButtonOnClick (GameObject go) 
	{
		// Set before any other work, so a second tap on either button in the same showing is
		// ignored.
		if(clickDisabled) return;
		clickDisabled = true;

		//Play click sound...
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		//Go back to previous screen
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();

		//Return result to the Call-By
		if(dialogBoxDelegate != null) dialogBoxDelegate(true);
	}
	
	/// <summary>
	/// Mirrors OkButtonOnClick but reports false; the screen change is requested before the
	/// delegate runs.
	/// </summary>
	void CancelButtonOnClick (GameObject go) 
	{
		if(clickDisabled) return;
		clickDisabled = true;

		//Play click sound...
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		//Go back to previous screen
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		
		//Return result to the Call-By
		if(dialogBoxDelegate != null) dialogBoxDelegate(false);
	}


}
