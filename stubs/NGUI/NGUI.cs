// Stand-in for the NGUI interface kit (widgets, grid, event listener, tweens, NGUITools,
// Localization): not NGUI. Nothing is drawn; widgets keep the values the scripts give them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width;
	public int height;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

/// <summary>
/// Lays its children out in rows of maxPerLine cells (one row when 0), in child order.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			transform.GetChild(i).localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

/// <summary>
/// At the end of a tween, eventReceiver.SendMessage(callWhenFinished, this); Begin clears both.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut
	}

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float factor;
	private float amountPerDelta = 1f;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0f;
		tween.amountPerDelta = duration > 0f ? 1f / duration : 1000f;
		tween.style = Style.Once;
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.enabled = true;
		return tween;
	}

	public void Play(bool forward)
	{
		amountPerDelta = Math.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
		Update();
	}

	private void Update()
	{
		factor += amountPerDelta * Player.FrameTime;
		if (style == Style.Once && (factor >= 1f || factor <= 0f))
		{
			factor = factor >= 1f ? 1f : 0f;
			Sample(factor);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
			return;
		}
		// Loop and PingPong both wrap the factor back to 0 here, and method is never applied,
		// unlike NGUI, where PingPong reverses direction and method eases the factor before
		// Sample.
		if (style != Style.Once) factor -= (float)Math.Floor(factor);
		Sample(factor);
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	/// <summary>
	/// Only this field changes, unlike NGUI's TweenAlpha, which sets the alpha of the widget or
	/// panel it sits on.
	/// </summary>
	public float value = 1f;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}

	protected override void Sample(float factor)
	{
		value = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		// Only reparents, unlike NGUI, which also resets the child's local position, rotation and
		// scale and gives it the parent's layer.
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Detaches the object from its parent at once, then destroys it at the end of the frame.
	/// </summary>
	public static void Destroy(UnityEngine.Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}
}

/// <summary>
/// Reads Localization.txt (KEY,language,language...) from the Resources folder beside the program.
/// The language is kept in PlayerPrefs under "Language"; an unknown one falls back to English.
/// </summary>
public static class Localization
{
	private static string[] languages;
	private static Dictionary<string, string[]> dictionary;

	private static void Load()
	{
		if (dictionary != null) return;
		dictionary = new Dictionary<string, string[]>();
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"));
		languages = lines[0].Split(',');
		for (int i = 1; i < lines.Length; i++)
		{
			// Cells split at every comma with no quoting, unlike NGUI's CSV reader, which keeps
			// commas inside quoted cells.
			string[] cells = lines[i].Split(',');
			if (cells.Length > 1) dictionary[cells[0]] = cells;
		}
	}

	public static string language
	{
		get
		{
			string saved = PlayerPrefs.GetString("Language");
			return saved.Length > 0 ? saved : "English";
		}
		set
		{
			PlayerPrefs.SetString("Language", value);
		}
	}

	public static string Get(string key)
	{
		Load();
		string[] cells;
		if (!dictionary.TryGetValue(key, out cells)) return key;
		int column = Array.IndexOf(languages, language);
		if (column < 1 || column >= cells.Length) column = Array.IndexOf(languages, "English");
		return cells[column];
	}
}
