/*
 * Open shows the turntable window as a first-layer popup.
 */
using UnityEngine;

public class OpenTurnTable : MonoBehaviour
{
    public void Open()
    {
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
    }
}
