/*
 * ShowInfo opens the PopupWin window as a second-layer popup.
 */
using UnityEngine;

public class LuckyValue : MonoBehaviour
{
    public UISprite progress; 

    public void ShowInfo()
    {
        UIManager.Instance.ShowPopup2(WindowName.PopupWin);
    }
}
