using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the start's own scene and commands, with an empty save folder
/// of its own. The engine stand-in is one process-wide scene, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	protected readonly StringWriter Output = new StringWriter();
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
		Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", null);
		Environment.SetEnvironmentVariable("GAME_INTERNET", null);
		Console.SetOut(Output);
	}

	/// <summary>Starts the program again on the same save folder.</summary>
	protected void Start(bool editor = false)
	{
		Program.Start(editor);
	}

	/// <summary>Starts the game and closes the daily coin dialog of the first run.</summary>
	protected void StartAndCloseDailyCoin()
	{
		Start();
		Do("tap DailyCloseButton");
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Execute(command);
	}

	protected string Show()
	{
		return Program.Show();
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = Output.ToString();
		Output.GetStringBuilder().Clear();
		return text;
	}

	protected static int Coins
	{
		get { return MyPlayerPrefsManager.loadCoin(); }
	}

	protected static string Label(string path)
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>The text of the toast message, shown or faded out.</summary>
	protected static string Toast()
	{
		return GameObject.Find("GameManager").GetComponent<MyScreensLoader>().ToastMessage.transform.Find("ToastLabel").GetComponent<UILabel>().text;
	}

	protected static bool IsOpen(string screen)
	{
		return GameObject.Find("/UI Root/Camera/" + screen) != null;
	}

	/// <summary>Opens a level from the start screen through the category, stage and level lists.</summary>
	protected void OpenLevel(int category, int stage, int level)
	{
		Do("tap StartButton");
		if (IsOpen("HelpDialogBox")) Do("tap HelpCloseButton");
		Do("tap Category" + category + "Button", "tap " + (5000 + stage), "tap " + (6000 + level));
	}

	/// <summary>Taps every step of the level's answer.</summary>
	protected void SolveLevel()
	{
		MyQuestionManager question = GameObject.Find("QuestionManager").GetComponent<MyQuestionManager>();
		for (int i = 0; i < question.answerCols.Count; i++)
		{
			Do("tap " + question.answerCols[i] + ":" + question.answerRows[i]);
		}
	}

	public virtual void Dispose()
	{
		Exception[] errors = Player.Errors.ToArray();
		Player.Reset();
		Prime31.FlurryAds.Fails = false;
		Prime31.FlurryAds.ClosedBeforeTheEnd = false;
		InMobiAndroid.Fails = false;
		TapjoyUnity.Tapjoy.Fails = false;
		AppLovin.Fails = false;
		AdColony.Fails = false;
		Console.SetOut(console);
		Directory.Delete(SaveDir, true);
		Assert.Empty(errors);
	}
}
