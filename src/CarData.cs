using UnityEngine;

/// <summary>
/// The garage.
/// </summary>
public class CarData : WindowBase
{
	public GameObject[] items;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
	}
}
