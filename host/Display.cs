// The host's screen: the active windows and popups as text, top layer first, and the lookup of
// the object a click or drag goes to.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Display
{
	/// <summary>Higher draws on top: the tutorial layer, then popup 2, popup 1, the rest.</summary>
	static int Rank(GameObject go)
	{
		string layer = Settings.LayerName(go.layer);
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

	public static void Show()
	{
		foreach (WindowBase w in Windows())
		{
			Console.WriteLine("[" + w.winName + "]");
			Widgets(w.transform, true);
		}
		GameObject car = CarsManager.Instance ? CarsManager.Instance.GetUserCar() : null;
		if (car != null)
		{
			CarTools tools = car.GetComponent<CarTools>();
			Console.WriteLine("[kart] lap " + tools.round + ", waypoint " + tools.curIdx + ", speed "
				+ car.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0"));
		}
	}

	static void Widgets(Transform t, bool top)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		if (!top && go.GetComponent<WindowBase>() != null) return;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled) Console.WriteLine("  label " + go.name + ": " + label.text);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) Console.WriteLine("  sprite " + go.name + ": " + sprite.spriteName);
		if (TakesClick(go)) Console.WriteLine("  button " + go.name);
		foreach (Transform child in t) Widgets(child, false);
	}

	/// <summary>The active object of that name that takes a click, top layer first.</summary>
	public static GameObject Find(string name)
	{
		return Engine.LiveObjects.Where(g => g.name == name && g.activeInHierarchy && TakesClick(g))
			.OrderByDescending(Rank).FirstOrDefault();
	}
}
