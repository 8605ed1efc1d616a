using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does what Unity's player does for the game. It builds the scene, runs frames, and
/// reads the player's commands from standard input; after each command it runs frames until
/// nothing is pending. "--editor" builds the level editor's play screen instead of the game's.
/// </summary>
public static class Program
{
	public const string Help = "commands: tap NAME-OR-PATH | back | swipe X1 Y1 X2 Y2 | pause | resume | wait SECONDS | show | quit";

	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Start(Array.IndexOf(args, "--editor") >= 0);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().ToastMessage.AddComponent<ToastPrinter>();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length > 0) Execute(line);
		}
	}

	/// <summary>
	/// Prints each toast's text when it appears: the toast fades out while a command runs, before the
	/// player can look.
	/// </summary>
	private class ToastPrinter : MonoBehaviour
	{
		private string printed;

		private void OnEnable()
		{
			printed = null;
		}

		private void Update()
		{
			string text = GetComponentInChildren<UILabel>().text;
			if (text.Length > 0 && text != printed) Console.WriteLine("toast: " + text);
			printed = text;
		}
	}

	/// <summary>Starts the game, as launching the app: the scene loads and its first frames run.</summary>
	public static void Start(bool editor)
	{
		Player.Reset();
		PlayerPrefs.Reload();
		Scene.Build(editor);
		Player.RunUntilIdle();
	}

	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "tap":
				Tap(line.Trim().Substring(4).Trim());
				break;
			case "back":
				Input.Press(KeyCode.Escape);
				Player.Frame();
				break;
			case "swipe":
				Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "pause":
				Player.ApplicationPause(true);
				break;
			case "resume":
				Player.ApplicationPause(false);
				break;
			case "wait":
				Player.RunSeconds(Number(words[1]));
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine(Help);
				break;
		}
		Player.RunUntilIdle();
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Invokes the onClick of the active object with that name or path.</summary>
	private static void Tap(string nameOrPath)
	{
		GameObject target = GameObject.Find(nameOrPath);
		UIEventListener listener = target != null ? target.GetComponent<UIEventListener>() : null;
		if (listener == null || listener.onClick == null)
		{
			Console.WriteLine("nothing to tap: " + nameOrPath);
			return;
		}
		listener.onClick(target);
	}

	private static void Swipe(float x1, float y1, float x2, float y2)
	{
		Input.SetTouch(new Vector2(x1, y1), TouchPhase.Began);
		Player.Frame();
		Input.SetTouch(new Vector2(x2, y2), TouchPhase.Moved);
		Player.Frame();
		Input.SetTouch(new Vector2(x2, y2), TouchPhase.Ended);
		Player.Frame();
	}

	/// <summary>
	/// The active screens and dialogs, each active label's path and text, and the play grid row by
	/// row with each bulb's type, on or off, and hint step.
	/// </summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		GameObject camera = GameObject.Find("/UI Root/Camera");
		List<string> screens = new List<string>();
		foreach (Transform screen in camera.transform)
		{
			if (screen.gameObject.activeSelf) screens.Add(screen.name);
		}
		text.AppendLine("screens: " + string.Join(", ", screens));
		foreach (UILabel label in camera.GetComponentsInChildren<UILabel>())
		{
			if (label.text.Length > 0) text.AppendLine(Path(label.transform) + ": " + label.text.Replace("\n", "\\n"));
		}
		GameObject grid = GameObject.Find("/UI Root/Camera/PlayScreen/Grid_Container/Grid");
		if (grid != null)
		{
			int row = 0;
			foreach (Transform bulb in grid.transform)
			{
				MyBulbManager manager = bulb.GetComponent<MyBulbManager>();
				string[] position = bulb.name.Split(':');
				if (int.Parse(position[1]) != row)
				{
					row = int.Parse(position[1]);
					text.Append(row == 1 ? "grid:\n" : "\n");
					text.Append("  row " + row + ":");
				}
				text.Append(" " + bulb.name + " " + manager.bulbType + " " + (manager.IsOn ? "on" : "off"));
				if (manager.StepOfSolution > 0) text.Append(" hint " + manager.StepOfSolution);
				text.Append(" |");
			}
			if (row > 0) text.AppendLine();
		}
		return text.ToString();
	}

	private static string Path(Transform transform)
	{
		return transform.parent == null ? "/" + transform.name : Path(transform.parent) + "/" + transform.name;
	}
}
