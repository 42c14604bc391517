using UnityEngine;

/// <summary>
/// The upgrade of one stat.
/// </summary>
public class CarUpdate : WindowBase
{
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

	public void SetFull() { }
}
