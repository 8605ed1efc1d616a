/*
 * Builds, in code, every object the game's scripts are wired to or look up by name, and fills each
 * script's public fields before any of its Awake, OnEnable or Start can run. Every root is created
 * inactive and components are added and wired beneath it; the activations at the end of Build then
 * wake the managers first and the UI last. Screens and dialogs are children of "UI Root/Camera"
 * and stay hidden until MyScreensLoader shows them, while the templates sit under the "Prefabs"
 * root, which is never activated. Program.Start calls Build after resetting the player and the
 * prefs, and runs the first frames right after.
 */
using UnityEngine;

/// <summary>
/// The game's scene, built in code as Unity would load it: the managers, "UI Root/Camera" with every
/// screen and dialog, the buttons and labels each script wires, and the prefabs. Objects are wired
/// while their roots are inactive; activating the roots runs Awake and OnEnable, as a scene load.
/// </summary>
public static class Scene
{
	public static void Build(bool editor)
	{
		// The prefab templates hang under this root, which Build never activates, so the scripts
		// on the templates themselves never wake.
		GameObject prefabs = Root("Prefabs");
		// These root names are looked up at run time: MyEndDialogBoxManager and
		// MyMessageDialogBoxManager call GameObject.Find("GameManager") and
		// GameObject.Find("SoundManager"), and Program.Show walks "/UI Root/Camera", so renaming
		// any of them breaks those lookups.
		GameObject gameManagerObject = Root("GameManager");
		GameObject soundManagerObject = Root("SoundManager");
		GameObject questionManagerObject = Root("QuestionManager");
		GameObject adManagerObject = Root("AdManager");
		GameObject appLovinObject = Root("AppLovinManager");
		GameObject uiRoot = Root("UI Root");
		GameObject camera = Child(uiRoot, "Camera");

		// The loader is taken from the game manager object after MyGameManager is added, so that
		// object must carry a MyScreensLoader; every screen and dialog built below is handed to
		// it.
		MyScreensLoader loader = gameManagerObject.AddComponent<MyGameManager>().GetComponent<MyScreensLoader>();
		gameManagerObject.AddComponent<MySwipeInputManager>();

		MySoundManager sound = soundManagerObject.AddComponent<MySoundManager>();
		// Each clip is a new AudioClip that only gets a name.
		sound.SoundClick = Clip("click");
		sound.SoundStartClick = Clip("start");
		sound.SoundDailyFreeCoin = Clip("daily free coin");
		sound.SoundEndLevel = Clip("end level");
		sound.SoundCoinDrop = Clip("coin drop");
		sound.SoundEndStage = Clip("end stage");
		sound.SoundEndCategory = Clip("end category");
		sound.SoundEndGame = Clip("end game");
		sound.SoundTurnOn = Clip("turn on");

		MyQuestionManager questionManager = questionManagerObject.AddComponent<MyQuestionManager>();

		#region Top bar: its labels are shared by every screen
		// The top bar starts hidden like a screen and is given to the loader below. Its coin,
		// category and level labels are the same UILabel instances passed to the choose screens,
		// the play screen, the end dialogs, the shop and the video and Tapjoy managers, so any of
		// them writing the coin total updates the one label.
		GameObject topBar = Child(camera, "TopBar", false);
		MyTopBarManager topBarManager = topBar.AddComponent<MyTopBarManager>();
		topBarManager.BackButton = Child(topBar, "BackButton");
		topBarManager.CoinShopButton = Child(topBar, "TopBarCoinShopButton");
		UILabel coinLabel = Label(topBar, "CoinLabel");
		UILabel categoryLabel = Label(topBar, "CategoryLabel");
		UILabel levelLabel = Label(topBar, "LevelLabel");
		#endregion

		#region Ads
		MyAdNetworkSelectManager adNetworkSelect = adManagerObject.AddComponent<MyAdNetworkSelectManager>();
		MyVideoAdManager videoAds = adManagerObject.AddComponent<MyVideoAdManager>();
		MyFlurryManager flurry = adManagerObject.AddComponent<MyFlurryManager>();
		MyInmobiManagerBanner inmobiBanner = adManagerObject.AddComponent<MyInmobiManagerBanner>();
		MyInmobiManagerInterstitial inmobiInterstitial = adManagerObject.AddComponent<MyInmobiManagerInterstitial>();
		MyTapjoyManager tapjoy = adManagerObject.AddComponent<MyTapjoyManager>();
		MyAdColonyManager adColony = adManagerObject.AddComponent<MyAdColonyManager>();
		MyAppLovinManager appLovin = appLovinObject.AddComponent<MyAppLovinManager>();

		// Wiring runs both ways: the select manager holds each network, and the networks hold the
		// select manager or the video manager back. That lets a network that fails call
		// ShowInterstitial_TryAnother, ShowBanner_TryAnother or ShowVideo_TryAnother, and lets a
		// finished AdColony video reach giveCoinsForPlayingVideo. These fields must be set before
		// the first frame runs, because MyAdNetworkSelectManager.Start shows the first banner
		// through FlurryManager.
		adNetworkSelect.FlurryManager = flurry;
		adNetworkSelect.InmobiManagerBanner = inmobiBanner;
		adNetworkSelect.InmobiManagerInterstitial = inmobiInterstitial;
		adNetworkSelect.TapjoyManager = tapjoy;
		adNetworkSelect.AppLovinManager = appLovin;
		videoAds.TopBarCoinLabel = coinLabel;
		videoAds.FlurryManager = flurry;
		videoAds.AdColonyManager = adColony;
		videoAds.TapjoyManager = tapjoy;
		videoAds.AppLovinManager = appLovin;
		flurry.AdNetworkSelectManager = adNetworkSelect;
		flurry.VideoAdManager = videoAds;
		inmobiBanner.AdNetworkSelectManager = adNetworkSelect;
		inmobiInterstitial.AdNetworkSelectManager = adNetworkSelect;
		tapjoy.TopBarCoinLabel = coinLabel;
		tapjoy.VideoAdManager = videoAds;
		tapjoy.AdNetworkSelectManager = adNetworkSelect;
		adColony.VideoAdManager = videoAds;
		appLovin.AdNetworkSelectManager = adManagerObject;
		appLovin.VideoAdManager = videoAds;
		loader.AdNetworkSelectManager = adNetworkSelect;
		#endregion

		#region Screens
		// The splash screen is the only direct child of the camera created active, so it is the
		// one visible when UI Root wakes; the top bar and every other screen or dialog start
		// hidden.
		loader.SplashScreen = Child(camera, "SplashScreen");
		loader.TopBar = topBar;

		GameObject startScreen = Hidden(camera, "StartScreen");
		MyStartScreenManager start = startScreen.AddComponent<MyStartScreenManager>();
		start.ContinueButton = Child(startScreen, "ContinueButton");
		start.StartButton = Child(startScreen, "StartButton");
		start.CoinShopButton = Child(startScreen, "CoinShopButton");
		start.SoundOnButton = Child(startScreen, "SoundOnButton");
		start.SoundOffButton = Child(startScreen, "SoundOffButton");
		start.SelectLanguageButton = Child(startScreen, "SelectLanguageButton");
		start.MoreGamesButton = Child(startScreen, "MoreGamesButton");
		start.HelpButton = Child(startScreen, "HelpButton");
		loader.StartScreen = startScreen;

		GameObject categoryScreen = Hidden(camera, "ChooseCategoryScreen");
		MyChooseCategoryManager category = categoryScreen.AddComponent<MyChooseCategoryManager>();
		category.Category1Button = Child(categoryScreen, "Category1Button");
		category.Category2Button = Child(categoryScreen, "Category2Button");
		category.Category3Button = Child(categoryScreen, "Category3Button");
		category.Category4Button = Child(categoryScreen, "Category4Button", false);
		category.Category5Button = Child(categoryScreen, "Category5Button", false);
		category.CoinLabel = coinLabel;
		category.CategoryLabel = categoryLabel;
		category.LevelLabel = levelLabel;
		loader.ChooseCategoryScreen = categoryScreen;

		GameObject stageScreen = Hidden(camera, "ChooseStageScreen");
		ScrollGrid(stageScreen);
		MyChooseStageScreenManager stages = stageScreen.AddComponent<MyChooseStageScreenManager>();
		// Both stage button templates come from one helper and differ only in their object name.
		stages.EnabledStageButton_Prefab = StageButton(prefabs, "EnabledStageButton");
		stages.DisabledStageButton_Prefab = StageButton(prefabs, "DisabledStageButton");
		stages.CoinLabel = coinLabel;
		stages.CategoryLabel = categoryLabel;
		stages.LevelLabel = levelLabel;
		loader.ChooseStageScreen = stageScreen;

		GameObject levelScreen = Hidden(camera, "ChooseLevelScreen");
		ScrollGrid(levelScreen);
		MyChooseLevelScreenManager levels = levelScreen.AddComponent<MyChooseLevelScreenManager>();
		levels.LevelButtonWithNumber_Prefab = LevelButton(prefabs);
		levels.CoinLabel = coinLabel;
		levels.CategoryLabel = categoryLabel;
		levels.LevelLabel = levelLabel;
		loader.ChooseLevelScreen = levelScreen;

		GameObject inAppAdScreen = Hidden(camera, "InAppAdScreen");
		ScrollGrid(inAppAdScreen);
		MyInAppAdManager inAppAds = inAppAdScreen.AddComponent<MyInAppAdManager>();
		inAppAds.LblAdOrder_Prefab = InAppAdButton(prefabs);
		// The localized text is fetched once, here, so it is in whatever language Localization
		// holds when the scene is built.
		inAppAds.lbl_verifyInternet = Label(inAppAdScreen, "lbl_verifyInternet", Localization.Get("VerifyInternet")).gameObject;
		inAppAds.lbl_loading = Label(inAppAdScreen, "lbl_loading", "Loading...").gameObject;
		inAppAds.BackButton = Child(inAppAdScreen, "InAppAdBackButton");
		loader.InAppAdScreen = inAppAdScreen;
		#endregion

		#region Dialogs
		GameObject hintDialog = Hidden(camera, "HintDialogBox");
		MyHintDialogBoxManager hint = hintDialog.AddComponent<MyHintDialogBoxManager>();
		// The hint dialog's icon fields are UISprite components, so each icon object gets one
		// added here.
		hint.SolveHintIcon = Child(hintDialog, "SolveHintIcon").AddComponent<UISprite>();
		hint.ShowLetterHintIcon = Child(hintDialog, "ShowLetterHintIcon").AddComponent<UISprite>();
		hint.RemoveLetterHintIcon = Child(hintDialog, "RemoveLetterHintIcon").AddComponent<UISprite>();
		hint.UILabelTitle = Label(hintDialog, "Title");
		hint.UILabelMessage = Label(hintDialog, "Message");
		hint.OkButton = Child(hintDialog, "HintOkButton");
		hint.CancelButton = Child(hintDialog, "HintCancelButton");
		loader.HintDialogBox = hintDialog;

		GameObject messageDialog = Hidden(camera, "MessageDialogBox");
		MyMessageDialogBoxManager message = messageDialog.AddComponent<MyMessageDialogBoxManager>();
		message.UILabelMessage = Label(messageDialog, "Message");
		message.OkButton = Child(messageDialog, "MessageOkButton");
		loader.MessageDialogBox = messageDialog;

		// The four end dialogs share one builder. Each starts hidden, so its OnEnable, which
		// records the win and may pay coins, runs only when the loader shows it.
		loader.EndLevelDialogBox = EndDialog<MyEndLevelDialogBoxManager>(camera, "EndLevelDialogBox", questionManager, coinLabel);
		loader.EndStageDialogBox = EndDialog<MyEndStageDialogBoxManager>(camera, "EndStageDialogBox", questionManager, coinLabel);
		loader.EndCategoryDialogBox = EndDialog<MyEndCategoryDialogBoxManager>(camera, "EndCategoryDialogBox", questionManager, coinLabel);
		loader.EndGameDialogBox = EndDialog<MyEndGameDialogBoxManager>(camera, "EndGameDialogBox", questionManager, coinLabel);

		GameObject dailyDialog = Hidden(camera, "DailyFreeCoinDialogBox");
		MyDailyFreeCoinManager daily = dailyDialog.AddComponent<MyDailyFreeCoinManager>();
		daily.LabelFreeCoin = Label(dailyDialog, "LabelFreeCoin");
		daily.CloseButton = Child(dailyDialog, "DailyCloseButton");
		loader.DailyFreeCoinDialogBox = dailyDialog;

		GameObject languageDialog = Hidden(camera, "SelectLanguageDialogBox");
		MySelectLanguageDialogBoxManager language = languageDialog.AddComponent<MySelectLanguageDialogBoxManager>();
		language.CloseButton = Child(languageDialog, "LanguageCloseButton");
		language.EnglishButton = Child(languageDialog, "EnglishButton");
		language.SpanishButton = Child(languageDialog, "SpanishButton");
		language.KoreanButton = Child(languageDialog, "KoreanButton");
		language.PortugueseButton = Child(languageDialog, "PortugueseButton");
		loader.SelectLanguageDialogBox = languageDialog;

		GameObject helpDialog = Hidden(camera, "HelpDialogBox");
		helpDialog.AddComponent<MyHelpDialogBoxManager>().CloseButton = Child(helpDialog, "HelpCloseButton");
		loader.HelpDialogBox = helpDialog;

		// The exit dialog gets no script; only the loader holds it.
		loader.ExitDialogBox = Hidden(camera, "ExitDialogBox");

		GameObject shopDialog = Hidden(camera, "CoinShopDialogBox");
		MyCoinShopScreenManager shop = shopDialog.AddComponent<MyCoinShopScreenManager>();
		shop.CloseButton = Child(shopDialog, "ShopCloseButton");
		shop.AdColonyButton = Child(shopDialog, "VideoButton");
		shop.CoinPack1Button = Child(shopDialog, "CoinPack1Button");
		shop.CoinPack2Button = Child(shopDialog, "CoinPack2Button");
		shop.CoinPack3Button = Child(shopDialog, "CoinPack3Button");
		shop.CoinPack4Button = Child(shopDialog, "CoinPack4Button");
		shop.CoinPack5Button = Child(shopDialog, "CoinPack5Button");
		shop.CoinPack1_CoinAmountLabel = Label(shop.CoinPack1Button, "CoinAmount");
		shop.CoinPack1_PriceLabel = Label(shop.CoinPack1Button, "Price");
		shop.CoinPack2_CoinAmountLabel = Label(shop.CoinPack2Button, "CoinAmount");
		shop.CoinPack2_PriceLabel = Label(shop.CoinPack2Button, "Price");
		shop.CoinPack3_CoinAmountLabel = Label(shop.CoinPack3Button, "CoinAmount");
		shop.CoinPack3_PriceLabel = Label(shop.CoinPack3Button, "Price");
		shop.CoinPack4_CoinAmountLabel = Label(shop.CoinPack4Button, "CoinAmount");
		shop.CoinPack4_PriceLabel = Label(shop.CoinPack4Button, "Price");
		shop.CoinPack5_CoinAmountLabel = Label(shop.CoinPack5Button, "CoinAmount");
		shop.CoinPack5_PriceLabel = Label(shop.CoinPack5Button, "Price");
		shop.TopBarCoinLabel = coinLabel;
		shop.VideoAdManager = videoAds;
		shop.TapjoyManager = tapjoy;
		loader.CoinShopDialogBox = shopDialog;

		// Program.Main adds ToastPrinter to this object after Build, and that printer reads the
		// first UILabel under it, so this label is the toast's only one.
		GameObject toast = Hidden(camera, "ToastMessage");
		Label(toast, "ToastLabel");
		loader.ToastMessage = toast;
		#endregion

		#region Play screen
		// Program.Show finds the grid at "/UI Root/Camera/PlayScreen/Grid_Container/Grid", so
		// these names must stay as they are.
		GameObject playScreen = Hidden(camera, "PlayScreen");
		GameObject gridContainer = Child(playScreen, "Grid_Container");
		gridContainer.AddComponent<UISprite>();
		GameObject grid = Child(gridContainer, "Grid");
		grid.AddComponent<UIGrid>();
		// Both play screens have the same fields; the editor's has two more.
		dynamic play = editor ? (object)playScreen.AddComponent<MyPlayScreenManagerForDBCreation>() : playScreen.AddComponent<MyPlayScreenManager>();
		// Since play is dynamic, each assignment is bound by member name when Build runs. A name
		// the chosen class lacks throws at that moment rather than failing to compile, which is
		// why the editor's extra fields are set only inside the check below.
		play.QuestionManager = questionManager;
		play.Grid_Container = gridContainer;
		play.Grid = grid;
		play.Bulb_Cross = Bulb(prefabs, "Bulb_Cross");
		play.Bulb_X = Bulb(prefabs, "Bulb_X");
		play.Bulb_Round = Bulb(prefabs, "Bulb_Round");
		play.Bulb_HorizontalSimple = Bulb(prefabs, "Bulb_HorizontalSimple");
		play.Bulb_HorizontalLarge = Bulb(prefabs, "Bulb_HorizontalLarge");
		play.Bulb_VerticalSimple = Bulb(prefabs, "Bulb_VerticalSimple");
		play.Bulb_VerticalLarge = Bulb(prefabs, "Bulb_VerticalLarge");
		play.RestartButton = Child(playScreen, "RestartButton");
		play.HintButton = Child(playScreen, "HintButton");
		play.HintDialogBox = hintDialog;
		play.MessageDialogBox = messageDialog;
		play.EndLevelDialogBox = loader.EndLevelDialogBox;
		play.EndStageDialogBox = loader.EndStageDialogBox;
		play.EndCategoryDialogBox = loader.EndCategoryDialogBox;
		play.EndGameDialogBox = loader.EndGameDialogBox;
		play.CoinLabel = coinLabel;
		play.CategoryLabel = categoryLabel;
		play.LevelLabel = levelLabel;
		play.CountLabel = Label(playScreen, "CountLabel");
		if (editor)
		{
			play.ShowGridInStringButton = Child(playScreen, "ShowGridInStringButton");
			play.GridInStringLabel = Label(playScreen, "GridInStringLabel");
		}
		loader.PlayScreen = playScreen;
		#endregion

		// The scene loads: every root but the prefabs wakes up.
		gameManagerObject.SetActive(true);
		soundManagerObject.SetActive(true);
		questionManagerObject.SetActive(true);
		adManagerObject.SetActive(true);
		appLovinObject.SetActive(true);
		// UI Root wakes last, after every manager root, so Awake and OnEnable on its active
		// objects run once all the managers have run theirs.
		uiRoot.SetActive(true);
	}

	/// <summary>
	/// Created inactive so that components added later wait to run Awake and OnEnable until they
	/// are wired and the root is activated.
	/// </summary>
	private static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// active is only the object's own flag. Under an inactive root a true child still sleeps until
	/// that root wakes, while a false child stays asleep even then.
	/// </summary>
	private static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>Screens and dialogs start hidden; MyScreensLoader shows them.</summary>
	private static GameObject Hidden(GameObject camera, string name)
	{
		return Child(camera, name, false);
	}

	/// <summary>
	/// Text defaults to empty, which Program.Show skips and ToastPrinter does not print, so labels
	/// nothing has written stay out of the output.
	/// </summary>
	private static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Child(parent, name).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	private static void ScrollGrid(GameObject screen)
	{
		// Each of the three list screens gets the same Scrollview and Grid pair, and its grid
		// holds at most one item per line.
		GameObject scrollview = Child(screen, "Scrollview");
		scrollview.AddComponent<UIScrollBar>();
		Child(scrollview, "Grid").AddComponent<UIGrid>().maxPerLine = 1;
	}

	private static GameObject EndDialog<T>(GameObject camera, string name, MyQuestionManager questionManager, UILabel coinLabel) where T : MyEndDialogBoxManager
	{
		GameObject dialog = Hidden(camera, name);
		// The constraint on T lets one builder set QuestionManager, NextButton and
		// TopBarCoinLabel, the fields MyEndDialogBoxManager declares.
		T manager = dialog.AddComponent<T>();
		manager.QuestionManager = questionManager;
		// For example, "EndLevelDialogBox" gives "EndLevelNextButton" and "EndGameDialogBox" gives
		// "EndGameNextButton"; these are the names a tap command uses.
		manager.NextButton = Child(dialog, name.Replace("DialogBox", "NextButton"));
		manager.TopBarCoinLabel = coinLabel;
		return dialog;
	}

	/// <summary>A bulb: its sprite, the on and off sprites, and the label with its hint step.</summary>
	private static GameObject Bulb(GameObject prefabs, string name)
	{
		GameObject bulb = Child(prefabs, name);
		bulb.AddComponent<UISprite>();
		// Program.Show reads bulbType, IsOn and StepOfSolution from each bulb on the grid through
		// this MyBulbManager.
		MyBulbManager manager = bulb.AddComponent<MyBulbManager>();
		manager.SpriteOn = Child(bulb, "On");
		manager.SpriteOn.AddComponent<UISprite>();
		manager.SpriteOff = Child(bulb, "Off");
		manager.SpriteOff.AddComponent<UISprite>();
		manager.labelStepOfSolution = Label(bulb, "Step").gameObject;
		return bulb;
	}

	private static GameObject StageButton(GameObject prefabs, string name)
	{
		GameObject button = Child(prefabs, name);
		MyStageButtonManager manager = button.AddComponent<MyStageButtonManager>();
		Label(button, "StageText");
		Child(button, "ProgressBar").AddComponent<UISlider>();
		manager.progressBarText = Label(button, "ProgressBarText");
		return button;
	}

	private static GameObject LevelButton(GameObject prefabs)
	{
		GameObject button = Child(prefabs, "LevelButtonWithNumber");
		MyLevelButtonManager manager = button.AddComponent<MyLevelButtonManager>();
		// MyLevelButtonManager.LevelText writes to the first UILabel under the button, so this
		// label must be created before the Solved label, or the number would land on the check
		// mark.
		Label(button, "LevelText");
		// The mark is a label object left active here; setting IsSolvedLevel turns it on or off.
		manager.SolvedMark = Label(button, "Solved", "✓").gameObject;
		return button;
	}

	private static GameObject InAppAdButton(GameObject prefabs)
	{
		GameObject button = Child(prefabs, "InAppAdButton");
		button.AddComponent<MyInAppAdButtonManager>();
		Label(button, "Order");
		Label(button, "Name");
		Label(button, "Description");
		Child(button, "Icon").AddComponent<UITexture>();
		return button;
	}
}
