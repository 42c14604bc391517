/*
 * Main menu window that shows and hides together with the head bar and hides a scene object named
 * shop on every Show. Each button jumps to its window: Back and escape both go to PlayWin, and
 * Gift opens the sale window as a first-layer popup. Shop only logs an error.
 */
using UnityEngine;

public class MainWin : WindowBase
{
    public override void Hide()
    {
        UIManager.Instance.HideWindow(WindowName.Head);
        gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        UIManager.Instance.ShowWindow(WindowName.Head);
        gameObject.SetActiveRecursively(true);

        // GameObject.Find only finds active objects, so this runs after the window has been
        // activated.
        GameObject shopButton = GameObject.Find("shop");
        if(shopButton)
        {
            shopButton.SetActive(false);
        }
    }

    public override void OnEscape()
    {
        UIManager.Instance.JumpToNextWin(WindowName.PlayWin);
    }

    public void Back()
    {
        UIManager.Instance.JumpToNextWin(WindowName.PlayWin);
    }

    public void Mission()
    {
        UIManager.Instance.JumpToNextWin(WindowName.SelectLevelWin);
    }

    public void Shop()
    {
        Debug.LogError("点击跳转商店界面MainWin");
    }

    public void Car()
    {
        UIManager.Instance.JumpToNextWin(WindowName.CarData);
    }
    
    public void Training()
    {
        UIManager.Instance.JumpToNextWin(WindowName.TrainingWin);
    }

    public void Driver()
    {
        UIManager.Instance.JumpToNextWin(WindowName.SelectCharacterWin);
    }

    public void Gift()
    {
        UIManager.Instance.ShowPopup1(WindowName.SaleWin);
    }
}
