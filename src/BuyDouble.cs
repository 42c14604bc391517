using UnityEngine;

/// <summary>
/// The buy-double popup of the reward window; no purchase is made.
/// </summary>
public class BuyDouble : WindowBase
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
		Close();
	}

	public void Close()
	{
		UIManager.Instance.ClosePopup1();
	}
}
