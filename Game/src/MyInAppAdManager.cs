/*
 * Shows the in-app ad list screen. Each time the screen is enabled or the app resumes, it stops
 * earlier downloads and clears the grid. If the device reports a network, it then posts platform
 * and language to the ad endpoint and turns the reply into buttons that open each app's URL. With
 * no network, or when the request returns an error, the verify-internet label replaces the loading
 * label.
 */
using UnityEngine;
using System.Collections;

public class MyInAppAdManager : MonoBehaviour 
{

	public GameObject LblAdOrder_Prefab;
	public GameObject lbl_verifyInternet;
	public GameObject lbl_loading;
	public GameObject BackButton;

	void Awake () 
	{
		if(BackButton != null)
		{
			UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
		}
	}

	void OnEnable () 
	{
		// Stopping first keeps a slower earlier request from adding a second set of buttons after
		// the grid is cleared.
		StopAllCoroutines();
		DestroyInAppAdButtons();

		if(IsThereInternetConnection()){
			lbl_verifyInternet.SetActive(false);
			lbl_loading.SetActive(true);

			StartCoroutine(loadAdsNew());
		}else{
			lbl_verifyInternet.SetActive(true);
			lbl_loading.SetActive(false);
		}
	}
	
	void OnApplicationPause (bool pause) 
	{
		if(!pause)
			OnEnable();
	}

	void DestroyInAppAdButtons()
	{
		GameObject gridObj = GameObject.Find("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");

		// NGUITools.Destroy detaches the child from its parent before destroying it, which is what
		// makes childCount fall so the loop can end.
		while(gridObj.transform.childCount > 0)
		{
			NGUITools.Destroy(gridObj.transform.GetChild(0).gameObject);
		}

		gridObj.GetComponent<UIGrid>().Reposition();
	}

	void BackButtonOnClick (GameObject receivedObj) 
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	IEnumerator loadAdsNew()
	{
		WWWForm form = new WWWForm();
		form.AddField("platform", MyGameConstants.IN_APP_AD_PLATFORM);
		form.AddField("language", Localization.language);
		WWW InAppAdData = new WWW(MyGameConstants.IN_APP_AD_URL, form);
		yield return InAppAdData;
		
		lbl_loading.SetActive(false);
		
		if(InAppAdData.error != null)
		{
			Debug.Log(InAppAdData.error);
			lbl_verifyInternet.SetActive(true);
		}
		else
		{
			showAd(InAppAdData.text);
		}
	}

	private void showAd(string adString)
	{
		GameObject gridObj = GameObject.Find("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");

		// The reply is a flat '|'-separated list with four fields per app: name, description, icon
		// file and URL. Fields left over beyond a multiple of four are ignored, so 9 fields give 2
		// apps.
		string[] data_string=adString.Split('|');
		int numberOfApps = data_string.Length / 4;
		for(int i = 0; i < numberOfApps; i++)
		{
			GameObject appObj = NGUITools.AddChild(gridObj, LblAdOrder_Prefab);
			appObj.name = (MyGameConstants.PREFIX_IP_APP_AD_ID + i).ToString();

			MyInAppAdButtonManager inappManager = appObj.GetComponent<MyInAppAdButtonManager>();
			inappManager.appOrder = (i + 1).ToString();
			inappManager.appName = data_string[4 * i + 0];
			// A "<br>" in a description becomes a line break in the label.
			inappManager.appDescription = data_string[4 * i + 1].Replace("<br>", "\n");
			inappManager.appIcon = data_string[4 * i + 2];
			inappManager.appURL = data_string[4 * i + 3];

			UIEventListener.Get(appObj).onClick = AdButtonOnClick;
		}
		gridObj.GetComponent<UIGrid>().Reposition();

		GameObject scrollbar = GameObject.Find("/UI Root/Camera/InAppAdScreen/Scrollview");
		scrollbar.GetComponent<UIScrollBar>().value = 0;
	}

	void AdButtonOnClick(GameObject ReceivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Application.OpenURL(ReceivedGO.GetComponent<MyInAppAdButtonManager>().appURL);
	}

	bool IsThereInternetConnection()
	{
		// Checks only the reachability the device reports, not whether the server answers; request
		// errors are handled in loadAdsNew.
		if(Application.internetReachability != NetworkReachability.NotReachable)
			return true;
		else
			return false;
	}
}
