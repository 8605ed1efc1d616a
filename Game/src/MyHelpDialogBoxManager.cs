/*
 * Wires the help dialog's close button in Awake; a click plays the click sound and has
 * MyScreensLoader return to the previous screen.
 */
using UnityEngine;

public class MyHelpDialogBoxManager : MonoBehaviour 
{
	public GameObject CloseButton;

	#region MonoBehaviour Function
	void Awake()
	{
		UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
	}
	#endregion

	#region Callback
	void CloseButtonOnClick(GameObject GO_received)
	{
		//Play click sound...
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		//Go back to previous screen
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	#endregion
}
