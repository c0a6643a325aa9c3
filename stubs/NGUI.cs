// Stand-in for the NGUI kit, written from what the scripts call: labels, sprites and their
// animation through the atlas names, panels, buttons, taps through UICamera, the alpha tween and
// localisation from Resources/Localization.txt. Nothing is drawn; the host prints what shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	/// <summary>The atlas's sprite names (blank placeholders the host lists).</summary>
	public static List<string> atlas = new List<string>();
	public string spriteName = "";

	/// <summary>Snaps the widget to whole pixels.</summary>
	public void MakePixelPerfect() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
	}
}

/// <summary>Steps its object's UISprite through the atlas sprites that begin with namePrefix.</summary>
public class UISpriteAnimation : MonoBehaviour {
	public string namePrefix = "";
	public bool loop = true;
	public int framesPerSecond = 30;
	string prefix;
	List<string> frames;
	int index;
	float delta;

	void Update() {
		UISprite sprite = GetComponent<UISprite>();
		if (prefix != namePrefix) {
			prefix = namePrefix;
			frames = UISprite.atlas.Where(n => n.StartsWith(prefix)).OrderBy(n => n.Length).ThenBy(n => n, StringComparer.Ordinal).ToList();
			index = 0;
			delta = 0;
			if (frames.Count > 0) sprite.spriteName = frames[0];
		}
		if (frames.Count == 0 || framesPerSecond <= 0) return;
		for (delta += Time.deltaTime; delta >= 1f / framesPerSecond; delta -= 1f / framesPerSecond) {
			if (index + 1 < frames.Count) index++;
			else if (loop) index = 0;
			sprite.spriteName = frames[index];
		}
	}
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1;
}

public class UIButton : MonoBehaviour {
	public string normalSprite;
	/// <summary>Wired by the host.</summary>
	public Action onClick;
}

public class UICamera : MonoBehaviour {
	public int eventReceiverMask = -1;

	/// <summary>A tap reaches a widget that is active, on a layer in the mask, with its UIButton enabled.</summary>
	public static bool Reaches(GameObject widget) {
		UIButton button = widget == null ? null : widget.GetComponent<UIButton>();
		return button != null && button.enabled && widget.activeInHierarchy && (Camera.main.GetComponent<UICamera>().eventReceiverMask & (1 << widget.layer)) != 0;
	}

	/// <summary>The host's tap: "OnClick" is sent to the widget, then its onClick runs.</summary>
	public static bool Tap(GameObject widget) {
		if (!Reaches(widget)) return false;
		widget.SendMessage("OnClick");
		UIButton button = widget.GetComponent<UIButton>();
		if (button.onClick != null) button.onClick();
		return true;
	}
}

public class TweenAlpha : MonoBehaviour {
	public float from = 1, to = 1, duration = 1;
	/// <summary>Wired by the host.</summary>
	public Action onFinished;
	float factor;
	bool playing;

	public void ResetToBeginning() {
		factor = 0;
		Apply();
	}

	public void Play() { playing = true; }

	void Update() {
		if (!playing) return;
		factor = Math.Min(1, factor + Time.deltaTime / duration);
		Apply();
		if (factor < 1) return;
		playing = false;
		if (onFinished != null) onFinished();
	}

	void Apply() {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * factor;
	}
}

/// <summary>Resources/Localization.txt: CSV with a header KEY,English,Turkish.</summary>
public static class Localization {
	public static string language = "English";
	static string[][] rows;

	public static string Get(string key) {
		if (rows == null)
			rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt")).Select(l => l.Split(',')).ToArray();
		int column = Array.IndexOf(rows[0], language);
		string[] row = rows.FirstOrDefault(r => r[0] == key);
		return row == null || column < 1 || column >= row.Length ? key : row[column];
	}
}
