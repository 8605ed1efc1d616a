// Stand-in for the rest of the Unity engine that the scripts call (Debug, Mathf, vectors, Screen,
// Input, Application, PlayerPrefs, Resources, audio, Texture2D, attributes): not the engine. Nothing
// is drawn or heard: a played sound is printed. Settings are environment variables:
// GAME_SAVE_DIR (persistentDataPath), GAME_SYSTEM_LANGUAGE and GAME_INTERNET (a NetworkReachability).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Ceil(float f)
		{
			return (float)Math.Ceiling(f);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	/// <summary>A portrait phone screen.</summary>
	public static class Screen
	{
		/// <summary>
		/// Fixed, writable fields, unlike Unity, where width and height are read-only properties
		/// giving the real screen size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the player presses reaches the scripts for one frame.</summary>
	public static class Input
	{
		private static KeyCode pressed;
		private static Touch[] current = new Touch[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed == key;
		}

		public static Touch[] touches
		{
			get { return current; }
		}

		/// <summary>
		/// Press and SetTouch are test hooks that Unity lacks; each call replaces the previous key
		/// or touch, so one frame sees at most one key and one touch, unlike Unity.
		/// </summary>
		public static void Press(KeyCode key)
		{
			pressed = key;
		}

		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			Touch touch = new Touch();
			touch.position = position;
			touch.phase = phase;
			current = new Touch[] { touch };
		}

		internal static void EndFrame()
		{
			pressed = KeyCode.None;
			current = new Touch[0];
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Italian,
		Korean,
		Portuguese,
		Spanish,
		Unknown
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Environment.CurrentDirectory, "save");
				Directory.CreateDirectory(folder);
				return Path.GetFullPath(folder);
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				string setting = Environment.GetEnvironmentVariable("GAME_SYSTEM_LANGUAGE");
				if (string.IsNullOrEmpty(setting)) return SystemLanguage.English;
				return Enum.TryParse(setting, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				NetworkReachability reachability;
				string setting = Environment.GetEnvironmentVariable("GAME_INTERNET");
				if (!string.IsNullOrEmpty(setting) && Enum.TryParse(setting, out reachability)) return reachability;
				return NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static void OpenURL(string url)
		{
			// Only prints the address, where Unity opens it.
			Console.WriteLine("open url: " + url);
		}
	}

	/// <summary>Kept in prefs.txt in persistentDataPath, so a restart keeps them.</summary>
	public static class PlayerPrefs
	{
		private static string loadedFrom;
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
		}

		private static void Load()
		{
			if (loadedFrom == FilePath) return;
			loadedFrom = FilePath;
			values.Clear();
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		private static void Save(string key, string value)
		{
			Load();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(loadedFrom, lines);
		}

		public static int GetInt(string key)
		{
			int value;
			Load();
			return values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			// Each set rewrites the whole file at once, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			Save(key, value.ToString());
		}

		public static string GetString(string key)
		{
			Load();
			return values.ContainsKey(key) ? values[key] : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Save(key, value);
		}

		/// <summary>Forces a new read of the file, as a new program would.</summary>
		public static void Reload()
		{
			loadedFrom = null;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing and returns nothing, where Unity frees unused assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Prints a played clip while the listener is not paused.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (!AudioListener.pause && AudioListener.volume > 0 && clip != null) Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public class Texture2D : Object
	{
		internal static readonly List<Texture2D> loaded = new List<Texture2D>();

		public readonly byte[] data;

		/// <summary>
		/// Unlike Unity's constructor, which takes a width and a height, this one keeps raw bytes
		/// and adds the texture to the list that FindObjectsOfType searches.
		/// </summary>
		public Texture2D(byte[] data)
		{
			this.data = data;
			loaded.Add(this);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
