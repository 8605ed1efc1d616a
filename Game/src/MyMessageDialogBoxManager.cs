using UnityEngine;

/// <summary>
/// Shows a message; OK closes the dialog and then calls dialogBoxDelegate when one is set.
/// </summary>
public class MyMessageDialogBoxManager : MonoBehaviour 
{
	public GameObject OkButton;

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

	public OnCompleteCommand dialogBoxDelegate = null;
	private bool clickDisabled;

	#region MonoBehaviour Function
	void Awake () 
	{
		clickDisabled = true;

		if(OkButton != null)
		{
			UIEventListener.Get(OkButton).onClick = OkButtonOnClick;
		}
	}

	void OnEnable() 
	{
		clickDisabled = false;
	}
	#endregion

	void OkButtonOnClick (GameObject go) 
	{
		if(clickDisabled) return;
		clickDisabled = true;

		//Play click sound...
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		//Go back to previous screen
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();

		//Return result to the Call-By
		if(dialogBoxDelegate != null) dialogBoxDelegate();
	}
}
