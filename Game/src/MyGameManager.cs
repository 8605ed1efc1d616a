/*
 * Prepares persistent state before the UI starts: it grants first-run coins, builds the database
 * connection strings, copies the bundled database files into persistent storage and picks a
 * starting language when none is saved. StartInterface is called only after all of this, so
 * screens can rely on the databases and language being ready. Each copy waits synchronously on its
 * WWW read.
 */
using UnityEngine;
using System.IO;

[RequireComponent(typeof(MyScreensLoader))]
public class MyGameManager : MonoBehaviour 
{

	void Start () 
	{
		// A value of 0 is treated as the first run; saving 1 afterwards keeps the coin grant to a
		// single launch.
		if(MyPlayerPrefsManager.loadZeroIfFirstTime() == 0)
		{
			MyPlayerPrefsManager.saveCoin(MyGameConstants.COIN_FIRST_TIME);
			MyPlayerPrefsManager.saveZeroIfFirstTime(1);
		}

		MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_QUESTION_NAME;
		MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_GAMESTATE_NAME;
		MyGameConstants.DB_CONNECTION_STRING_FILE_HINT = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_HINT_NAME;

		// Questions are replaced on every launch, while game state and hints are copied only when
		// missing, so saved progress is not overwritten.
		CopyFile(MyGameConstants.FILE_QUESTION_NAME);		//Question file is always to overwrite
		CopyFileIfNoFile(MyGameConstants.FILE_GAMESTATE_NAME);
		CopyFileIfNoFile(MyGameConstants.FILE_HINT_NAME);

		#region Get language to show first time, based on system language of device.
		if(MyPlayerPrefsManager.loadLanguage().Equals(string.Empty)){
			string systemLanguage = Application.systemLanguage.ToString();
			Debug.Log(systemLanguage);
			int i = 0;
			for(i = 0; i<MyGameConstants.AVAILABLE_LANGUAGES.Length; i++){
				if(systemLanguage.Equals(MyGameConstants.AVAILABLE_LANGUAGES[i]))
				{
					Localization.language = MyGameConstants.AVAILABLE_LANGUAGES[i];
					MyPlayerPrefsManager.saveLanguage(MyGameConstants.AVAILABLE_LANGUAGES[i]);
					break;
				}
			}
			// i reaches Length only when the loop finished without a match; a device set to
			// French, for example, ends here with English.
			if(i>=MyGameConstants.AVAILABLE_LANGUAGES.Length)
			{
				Localization.language = "English";
				MyPlayerPrefsManager.saveLanguage("English");
			}
		}
		#endregion
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().StartInterface();
	}


	public void CopyFileIfNoFile (string filename) 
	{
		string filePath = Application.persistentDataPath + "/" + filename;

		if(!File.Exists(filePath))
		{
			WWW loadDB = new WWW(Application.streamingAssetsPath + "/" + filename);
			// Spins on the main thread until the read completes, because the bytes must exist
			// before Start goes on to use the files.
			while(!loadDB.isDone){}
			File.WriteAllBytes(filePath, loadDB.bytes);
		}
	}
	
	public void CopyFile (string filename) 
	{
		string filePath = Application.persistentDataPath + "/" + filename;

		WWW loadDB = new WWW(Application.streamingAssetsPath + "/" + filename);
		while(!loadDB.isDone){}
		File.WriteAllBytes(filePath, loadDB.bytes);
	}
}
