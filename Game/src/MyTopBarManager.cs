/*
 * Wires the top bar's back and coin shop buttons, either of which may be absent, to the screen
 * loader: back calls GoBack and coin shop opens its dialog, each after a click sound.
 */
using UnityEngine;

public class MyTopBarManager : MonoBehaviour 
{
	public GameObject BackButton;
	public GameObject CoinShopButton;

	// Use this for initialization
	void Awake () 
	{
		if (BackButton    != null) UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
		if (CoinShopButton!= null) UIEventListener.Get(CoinShopButton).onClick = CoinShopButtonOnClick;
	}

	void OnEnable()
	{

	}

	void BackButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	void CoinShopButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
}
