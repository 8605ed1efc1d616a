/*
 * Lets the player pick a display language. Each of seven language buttons plays the click sound,
 * sets Localization.language to a fixed name, saves that same name with MyPlayerPrefsManager and
 * then calls GoBack on the MyScreensLoader found on the object named "GameManager". The close
 * button only plays the sound and calls GoBack. The sound and screen loader are looked up by
 * object name on every click, so both named objects must exist in the scene when a button is
 * pressed.
 */
using UnityEngine;

/// <summary>
/// Each button sets the NGUI language, persists it, then closes this dialog through GoBack.
/// </summary>
public class MySelectLanguageDialogBoxManager: MonoBehaviour{


	public GameObject CloseButton;

	public GameObject EnglishButton;
	public GameObject SpanishButton;
	public GameObject KoreanButton;
	public GameObject PortugueseButton;
	public GameObject GermanButton;
	public GameObject FrenchButton;
	public GameObject ItalianButton;

	/// <summary>
	/// Listeners are wired in Awake and only for assigned buttons, so an unassigned button stays
	/// inert.
	/// </summary>
	void Awake() {

		if(CloseButton != null){
			// Assigning onClick with = replaces any handler already set on that button's listener
			// instead of adding another one, so Awake running again does not double the calls.
			UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
		}

		if(EnglishButton != null){
			UIEventListener.Get(EnglishButton).onClick = EnglishButtonOnClick;
		}

		if(SpanishButton != null){
			UIEventListener.Get(SpanishButton).onClick = SpanishButtonOnClick;
		}
		
		if(KoreanButton != null){
			UIEventListener.Get(KoreanButton).onClick = KoreanButtonOnClick;
		}

		if(PortugueseButton != null){
			UIEventListener.Get(PortugueseButton).onClick = PortugueseButtonOnClick;
		}
		
		if(GermanButton != null){
			UIEventListener.Get(GermanButton).onClick = GermanButtonOnClick;
		}
		
		if(FrenchButton != null){
			UIEventListener.Get(FrenchButton).onClick = FrenchButtonOnClick;
		}

		if(ItalianButton != null){
			UIEventListener.Get(ItalianButton).onClick = ItalianButtonOnClick;
		}
	}
	
	/// <summary>
	/// OnEnable does nothing, so reopening the dialog does not mark or reload the current language;
	/// the buttons only act when clicked.
	/// </summary>
	void OnEnable(){
	}
	
	private void EnglishButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		// The literal set here and the one passed to saveLanguage must stay identical. If they
		// differ, the language in use and the saved one no longer match.
		Localization.language = "English";
		MyPlayerPrefsManager.saveLanguage("English");
		// GoBack closes this dialog because it is the open one; if the busy flag is set the dialog
		// stays open.
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private void SpanishButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Localization.language = "Spanish";
		MyPlayerPrefsManager.saveLanguage("Spanish");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private void KoreanButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Localization.language = "Korean";
		MyPlayerPrefsManager.saveLanguage("Korean");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private void PortugueseButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Localization.language = "Portuguese";
		MyPlayerPrefsManager.saveLanguage("Portuguese");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private void GermanButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Localization.language = "German";
		MyPlayerPrefsManager.saveLanguage("German");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private void FrenchButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Localization.language = "French";
		MyPlayerPrefsManager.saveLanguage("French");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private void ItalianButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Localization.language = "Italian";
		MyPlayerPrefsManager.saveLanguage("Italian");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	/// <summary>
	/// Closing without a choice leaves both Localization.language and the saved preference as they
	/// were.
	/// </summary>
	private void CloseButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
}
