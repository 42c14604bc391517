// The host's screen: the active windows and popups as text, top layer first, and the lookup of
// the object a click or drag goes to. Widgets that a panel clips away are not shown; objects
// that share a name are told apart as NAME#2, NAME#3 in the order they are shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Display
{
	/// <summary>Higher draws on top: the tutorial layer, then popup 2, popup 1, the rest.</summary>
	static int Rank(GameObject go)
	{
		string layer = LayerMask.LayerToName(go.layer);
		return layer == LayerName.TutorialLayer ? 3 : layer == LayerName.Popup2Layer ? 2 : layer == LayerName.Popup1Layer ? 1 : 0;
	}

	static List<WindowBase> Windows()
	{
		return Engine.LiveObjects.Where(g => g.activeInHierarchy)
			.Select(g => g.GetComponent<WindowBase>()).Where(w => w != null)
			.OrderByDescending(w => Rank(w.gameObject)).ToList();
	}

	static bool TakesClick(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		UIButton b = go.GetComponent<UIButton>();
		return c != null && c.enabled && (b == null || b.isEnabled);
	}

	static bool Clipped(Transform t)
	{
		UIPanel panel = t.GetComponentInParent<UIPanel>();
		if (panel == null || panel.baseClipRegion.z == 0f) return false;
		Vector4 r = panel.baseClipRegion;
		Vector3 p = panel.transform.InverseTransformPoint(t.position);
		return Math.Abs(p.x - panel.clipOffset.x - r.x) > r.z / 2f || Math.Abs(p.y - panel.clipOffset.y - r.y) > r.w / 2f;
	}

	/// <summary>The lines of the screen, and the click targets under the names shown.</summary>
	static List<string> Lines(Dictionary<string, GameObject> targets)
	{
		var lines = new List<string>();
		foreach (WindowBase w in Windows())
		{
			lines.Add("[" + w.winName + "]");
			Widgets(w.transform, true, lines, targets);
		}
		return lines;
	}

	static void Widgets(Transform t, bool top, List<string> lines, Dictionary<string, GameObject> targets)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy || (!top && go.GetComponent<WindowBase>() != null)) return;
		if (!Clipped(t))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) lines.Add("  label " + go.name + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) lines.Add("  sprite " + go.name + ": " + sprite.spriteName);
			if (TakesClick(go))
			{
				string name = go.name;
				for (int i = 2; targets.ContainsKey(name); i++) name = go.name + "#" + i;
				targets[name] = go;
				lines.Add("  button " + name);
			}
		}
		foreach (Transform child in t) Widgets(child, false, lines, targets);
	}

	public static void Show()
	{
		foreach (string line in Lines(new Dictionary<string, GameObject>())) Console.WriteLine(line);
		GameObject car = CarsManager.Instance ? CarsManager.Instance.GetUserCar() : null;
		if (car != null)
		{
			CarTools tools = car.GetComponent<CarTools>();
			Console.WriteLine("[kart] lap " + tools.round + ", waypoint " + tools.curIdx + ", speed "
				+ car.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0"));
		}
	}

	/// <summary>The object that show lists under that name.</summary>
	public static GameObject Find(string name)
	{
		var targets = new Dictionary<string, GameObject>();
		Lines(targets);
		GameObject go;
		return targets.TryGetValue(name, out go) ? go : null;
	}
}
