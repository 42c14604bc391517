/*
 * Sale confirmation popup that shows itself with a scale tween on its own object and a drop sound
 * 0.2 seconds later. A click closes popup layer 2 if the window sits on that layer, and closes
 * layer 1 in every other case.
 */
using UnityEngine;

public class GetSaleObj : WindowBase {

    public override void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        gameObject.SetActiveRecursively(true);

        Invoke("PlaySFX", 0.2f);

        TweenScale ts = GetComponent<TweenScale>();
        if (ts)
        {
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }

    private void PlaySFX()
    {
        AudioManager.Instance.PlayGetDrop();
    }

    public override void OnEscape()
    {

    }

    public void OnClick()
    {
        if (gameObject.layer == LayerMask.NameToLayer(LayerName.Popup2Layer))
        {
            UIManager.Instance.ClosePopup2();
        }
        else
        {
            UIManager.Instance.ClosePopup1();
        }
    }
}
