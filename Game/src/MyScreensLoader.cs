using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Switches screens with fades, pops dialogs over them, and routes the back key; only one dialog
/// can be open at a time.
/// </summary>
public class MyScreensLoader : MonoBehaviour
{
	/**Elementos*/
	public GameObject SplashScreen;
	public GameObject StartScreen;
	public GameObject ChooseCategoryScreen;
	public GameObject ChooseStageScreen;
	public GameObject ChooseLevelScreen;
	public GameObject PlayScreen;
	public GameObject CoinShopDialogBox;
	public GameObject DailyFreeCoinDialogBox;
	public GameObject HintDialogBox;
	public GameObject MessageDialogBox;
	public GameObject EndLevelDialogBox;
	public GameObject EndStageDialogBox;
	public GameObject EndCategoryDialogBox;
	public GameObject EndGameDialogBox;
	public GameObject SelectLanguageDialogBox;
	public GameObject ExitDialogBox;
	public GameObject ToastMessage;
	public GameObject TopBar;
	public GameObject InAppAdScreen;
	public GameObject HelpDialogBox;

	public MyAdNetworkSelectManager AdNetworkSelectManager;

	/// <summary>
	/// Screen fields not yet assigned hold the enum's default member until StartInterface or
	/// OpenSpecificScreen sets them.
	/// </summary>
	private MyScreensEnum CurrentScreen;
	private MyScreensEnum CurrentDialogBox;

	public bool IsBusyCurrentScreenByScreen;
	private bool IsOpenDialogBox;


	private void OnEnable()
	{
		//Reseta variaveis do control de busy das telas
		IsBusyCurrentScreenByScreen = false;
		IsOpenDialogBox = false;
	}
	
	//This will happen when the game returns from background, so we can reset the isBusy variable on every slider.
	public void OnApplicationPause(bool pause){
		if(!pause){
			IsBusyCurrentScreenByScreen = false;
		}
	}

	/** Metodo que inicia a interface do jogo */
	public void StartInterface() {
		SplashScreen.SetActive(false);
		//Mostra a tela de Start
		ShowScreenWithAnimation(StartScreen);
		CurrentScreen = MyScreensEnum.StartScreen;
	}
	/** Metodo que verifica se o usuario clicou no btn de voltar e caso sim faz a acao relacionada */
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Escape");
			//Caso seja uma dialog box de final de partida, quando pressionado o botao de voltar, continua o jogo
			switch(CurrentDialogBox){
				case MyScreensEnum.EndLevelDialogBox:
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
				EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>().NextButtonOnClick(EndLevelDialogBox);
				break;
				
				case MyScreensEnum.EndStageDialogBox:
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
				EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>().NextButtonOnClick(EndStageDialogBox);
				break;

				case MyScreensEnum.EndCategoryDialogBox:
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
				EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>().NextButtonOnClick(EndCategoryDialogBox);
				break;

				case MyScreensEnum.EndGameDialogBox:
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
				EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>().NextButtonOnClick(EndGameDialogBox);
				break;
				
				default:
				Debug.Log("GoBack");
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
				GoBack();
				break;
			}
		}
	}

	/** Metodo que seta as variaveis para quando o usuario clicar em btn de voltar abrir a dialog box de saida */
	private void OpenExitDialogBox(){

		OpenDialogBox(MyScreensEnum.ExitDialogBox);
	}

	/** Metodo que troca de tela */
	public void OpenSpecificScreen(MyScreensEnum SelectedScreen) {

		// The top bar is hidden on splash, start and in-app ad screens and shown on every other
		// screen.
		if(SelectedScreen == MyScreensEnum.SplashScreen || SelectedScreen == MyScreensEnum.StartScreen || SelectedScreen == MyScreensEnum.InAppAdScreen){
			HideScreenWithAnimation(TopBar);
		}else{
			ShowScreenWithAnimation(TopBar);
		}
		//Esconde a tela atual
		HideScreenWithAnimation(GetScreenGameObject(CurrentScreen));

		//Mostra a tela selecionada
		ShowScreenWithAnimation(GetScreenGameObject(SelectedScreen));
		CurrentScreen = SelectedScreen;
	}
	
	/** Metodo para reiniciar o jogo */
	public void CloseAllScreensAndOpenStartScreen() {
		
		// Everything is deactivated instantly, without animation, before the start screen fades
		// in.
		StartScreen.SetActive(false);
		ChooseCategoryScreen.SetActive(false);
		ChooseStageScreen.SetActive(false);
		ChooseLevelScreen.SetActive(false);
		PlayScreen.SetActive(false);
		CoinShopDialogBox.SetActive(false);
		DailyFreeCoinDialogBox.SetActive(false);
		HintDialogBox.SetActive(false);
		MessageDialogBox.SetActive(false);
		EndLevelDialogBox.SetActive(false);
		EndStageDialogBox.SetActive(false);
		EndCategoryDialogBox.SetActive(false);
		EndGameDialogBox.SetActive(false);
		SelectLanguageDialogBox.SetActive(false);
		ExitDialogBox.SetActive(false);
		ToastMessage.SetActive(false);
		TopBar.SetActive(false);
		HelpDialogBox.SetActive(false);
		IsOpenDialogBox = false;
		CurrentDialogBox = MyScreensEnum.Empty;


		//Mostra a tela de Start
		OpenSpecificScreen(MyScreensEnum.StartScreen);
	}
	
	/** Metodo que abre as dialog box */
	public void OpenDialogBox(MyScreensEnum SelectedDialogBox){

		// A second dialog request is ignored while one is open; it is not queued, so callers must
		// close the current one first.
		if(IsOpenDialogBox){
			return;
		}

		switch(SelectedDialogBox){
			case MyScreensEnum.CoinShopDialogBox:
				ShowScreenWithPopupAnimation(CoinShopDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;
				
			case MyScreensEnum.HintDialogBox:
				ShowScreenWithPopupAnimation(HintDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.MessageDialogBox:
				ShowScreenWithPopupAnimation(MessageDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.DailyFreeCoinDialogBox:
				ShowScreenWithPopupAnimation(DailyFreeCoinDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.EndLevelDialogBox:
				ShowScreenWithPopupAnimation(EndLevelDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.EndStageDialogBox:
				ShowScreenWithPopupAnimation(EndStageDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.EndCategoryDialogBox:
				ShowScreenWithPopupAnimation(EndCategoryDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.EndGameDialogBox:
				ShowScreenWithPopupAnimation(EndGameDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.SelectLanguageDialogBox:
				ShowScreenWithPopupAnimation(SelectLanguageDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.ExitDialogBox:
				ShowScreenWithPopupAnimation(ExitDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;

			case MyScreensEnum.HelpDialogBox:
				ShowScreenWithPopupAnimation(HelpDialogBox);
				IsOpenDialogBox = true;
				CurrentDialogBox = SelectedDialogBox;
				break;
		}
	}

	/** Metodo que: que caso o usuario esteja na tela de Start abra a dialog box de saida, se nao, verifica em qual tela o usuario estava
	  e volta para a tela anterior com sua respectiva animacao, e tambem verifica se ha alguma dialog box aberta e tenta fechar */
	public void GoBack()
	{

		//Caso esteja com o slide anterior ainda sendo animadoSai do metodo
		if(IsBusyCurrentScreenByScreen){
			return;
		}

		//Se estiver com alguma dialog box aberta, fecha ela primeiro
		if(IsOpenDialogBox){
			HideScreenWithPopupAnimation(GetScreenGameObject(CurrentDialogBox));
			IsOpenDialogBox = false;
			CurrentDialogBox = MyScreensEnum.Empty;
			return;
		}
		
		switch(CurrentScreen){
		
		case MyScreensEnum.StartScreen:
			OpenExitDialogBox();
			break;

		case MyScreensEnum.ChooseCategoryScreen:
			HideScreenWithAnimation(ChooseCategoryScreen);
			HideScreenWithAnimation(TopBar);
			ShowScreenWithAnimation(StartScreen);
			CurrentScreen = MyScreensEnum.StartScreen;
			break;
			
		case MyScreensEnum.ChooseStageScreen:
			HideScreenWithAnimation(ChooseStageScreen);
			ShowScreenWithAnimation(ChooseCategoryScreen);
			CurrentScreen = MyScreensEnum.ChooseCategoryScreen;
			break;
			
		case MyScreensEnum.ChooseLevelScreen:
			HideScreenWithAnimation(ChooseLevelScreen);
			ShowScreenWithAnimation(ChooseStageScreen);
			CurrentScreen = MyScreensEnum.ChooseStageScreen;
			break;
			
		case MyScreensEnum.PlayScreen:
			HideScreenWithAnimation(PlayScreen);
			ShowScreenWithAnimation(ChooseLevelScreen);
			CurrentScreen = MyScreensEnum.ChooseLevelScreen;
			break;

		case MyScreensEnum.InAppAdScreen:
			HideScreenWithAnimation(InAppAdScreen);
			ShowScreenWithAnimation(StartScreen);
			CurrentScreen = MyScreensEnum.StartScreen;
			break;

		// Any screen without a defined parent resets the whole interface to the start screen.
		default:
			CloseAllScreensAndOpenStartScreen();
			break;
		}
	}

	/** Metodo que retorna o GameObject da tela do enum passado */
	private GameObject GetScreenGameObject(MyScreensEnum ScreenEnum){
		switch(ScreenEnum){
		case MyScreensEnum.SplashScreen:
			return SplashScreen;
			
		case MyScreensEnum.StartScreen:
			return StartScreen;
			
		case MyScreensEnum.ChooseCategoryScreen:
			return ChooseCategoryScreen;
			
		case MyScreensEnum.ChooseStageScreen:
			return ChooseStageScreen;
			
		case MyScreensEnum.ChooseLevelScreen:
			return ChooseLevelScreen;
			
		case MyScreensEnum.PlayScreen:
			return PlayScreen;
			
		case MyScreensEnum.CoinShopDialogBox:
			return CoinShopDialogBox;

		case MyScreensEnum.HintDialogBox:
			return HintDialogBox;

		case MyScreensEnum.MessageDialogBox:
			return MessageDialogBox;
			
		case MyScreensEnum.DailyFreeCoinDialogBox:
			return DailyFreeCoinDialogBox;
			
		case MyScreensEnum.EndLevelDialogBox:
			return EndLevelDialogBox;
			
		case MyScreensEnum.EndStageDialogBox:
			return EndStageDialogBox;
			
		case MyScreensEnum.EndCategoryDialogBox:
			return EndCategoryDialogBox;
			
		case MyScreensEnum.EndGameDialogBox:
			return EndGameDialogBox;
			
		case MyScreensEnum.SelectLanguageDialogBox:
			return SelectLanguageDialogBox;
			
		case MyScreensEnum.ExitDialogBox:
			return ExitDialogBox;
			
		case MyScreensEnum.InAppAdScreen:
			return InAppAdScreen;
			
		case MyScreensEnum.HelpDialogBox:
			return HelpDialogBox;

		default:
			return null;
		}
	}

	/** Metodo que aplica a animacao de fadeIn */
	private void ShowScreenWithAnimation(GameObject screen){

		screen.SetActive(true);
		// Alpha is snapped to 0 first so the 0.3 second fade always starts from transparent, even
		// if the screen was already visible.
		TweenAlpha animation = TweenAlpha.Begin(screen, 0f, 0f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);
		animation = TweenAlpha.Begin(screen, 0.3f, 1f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);

		//Verifica se exibe o Interstitial Ad
		int temp_qtd_interstitial = MyPlayerPrefsManager.loadCountForInterstitial();
		if(temp_qtd_interstitial >= MyGameConstants.ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL){
			AdNetworkSelectManager.ShowInterstitial();
			MyPlayerPrefsManager.saveCountForInterstitial(1);
		}else{
			MyPlayerPrefsManager.saveCountForInterstitial((temp_qtd_interstitial + 1));
		}
	}

	/** Metodo que aplica a animacao de fadeOut */
	private void HideScreenWithAnimation(GameObject screen){

		//Resolve o problema da memoria
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		Texture2D[] texturesInMem = FindObjectsOfType<Texture2D>();
		UITexture[] texturesOnScreen = FindObjectsOfType<UITexture>();
		foreach (Texture2D texture in texturesInMem) {
			if (Array.Find(texturesOnScreen, uiTexture => uiTexture.mainTexture == texture) == null)
				Destroy(texture);
		}

		TweenAlpha animation = TweenAlpha.Begin(screen, 0.3f, 0f);
		animation.style = UITweener.Style.Once;
		// The screen is deactivated only when the fade ends, through DesactivateScreen called by
		// name, so renaming that method breaks hiding.
		animation.eventReceiver = this.gameObject;
		animation.callWhenFinished = "DesactivateScreen";
		animation.Play(true);
	}

	/** Metodo que aplica animacao de popup na dialog box */
	private void ShowScreenWithPopupAnimation(GameObject screen){
		screen.SetActive(true);
		TweenAlpha animation = TweenAlpha.Begin(screen, 0f, 1f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);
		// Scales from zero to full size with a bounce while alpha is set to 1 immediately.
		TweenScale animationScale = TweenScale.Begin(screen, 0.3f, new Vector3(1, 1, 1));
		animationScale.from = new Vector3(0, 0, 0);
		animationScale.method = UITweener.Method.BounceIn;
		animationScale.Play(true);
		screen.SetActive(true);
	}

	/** Metodo que aplica animacao de popdown na dialog box */
	private void HideScreenWithPopupAnimation(GameObject screen){
		TweenAlpha animation = TweenAlpha.Begin(screen, 0.2f, 0);
		animation.style = UITweener.Style.Once;
		animation.eventReceiver = this.gameObject;
		animation.callWhenFinished = "DesactivateScreen";
		animation.Play(true);
	}

	/** Metodo que termina de desativar a dialog box */
	private void DesactivateScreen(UITweener tw)
	{
		tw.gameObject.SetActive(false);
	}

	/** Metodo que abre a mensagem Toast */
	public void OpenToastMessage(String message){
		ToastMessage.SetActive(true);
		ToastMessage.GetComponentInChildren<UILabel>().text = message;
		StartCoroutine(AnimateToastMessage());
	}
	
	/** Metodo que calcula e controla o tempo para animar a mensagem Toas */
	IEnumerator AnimateToastMessage(){
		TweenAlpha animation = TweenAlpha.Begin(ToastMessage, 0f, 0f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);
		animation = TweenAlpha.Begin(ToastMessage, 0.5f, 1f);
		animation.style = UITweener.Style.Once;
		animation.Play(true);

		// The toast stays fully visible for 3 seconds before fading out over 0.5 seconds.
		yield return new WaitForSeconds(3);

		animation = TweenAlpha.Begin(ToastMessage, 0.5f, 0f);
		animation.style = UITweener.Style.Once;
		animation.eventReceiver = this.gameObject;
		animation.callWhenFinished = "DesactivateToastMessage";
		animation.Play(true);     
	}

	/** Metodo que termina de desativar a mensagem Toast */
	private void DesactivateToastMessage(UITweener tw)
	{
		tw.gameObject.SetActive(false);
		
	}
}
