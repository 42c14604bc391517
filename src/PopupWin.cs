/*
 * One popup for several shortage and notice messages. Callers set the static contentType, plus
 * energyPrice or coinLvCDMinutes, before Show. Show then picks OK-only or Yes/No buttons and
 * formats the text. Close uses the popup's layer to decide which popup slot to close.
 */
using UnityEngine;

public class PopupWin : WindowBase
{
    public GameObject yes;
    public GameObject no;
    public GameObject ok;
    public UILabel content;
    public int energyPrice;

	public static PopWinContent contentType;
    public static int coinLvCDMinutes = 1;
    /// <summary>
    /// Indexed by the PopWinContent value cast to int, so the entries must stay in enum order.
    /// </summary>
    private string[] contentStr ={
      "缺少金币,你可以在商店购买金币.",
      "缺少砖石,去商店获得更多砖石?",
      "缺乏能量,消耗{0}砖石购买能量还是等待?",
      "缺少礼物,玩幸运转盘来获得礼物?",
      "缺少汽车零件,玩幸运转盘来获得物品.",
      "关卡可以再次游戏在[ff2020]{0:00}:{1:00}[-]以后.",
      "你想在谷歌上给我们5星好评吗?",
    };
    //Here are implementation of the Window class
    //implementation of the abstract methods
    public override void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        gameObject.SetActiveRecursively(true);
        if (contentType == PopWinContent.CoinLvCD)
        {
            ok.SetActiveRecursively(true);
            yes.SetActiveRecursively(false);
            no.SetActiveRecursively(false);
            // Total minutes are split into hours and minutes: 75 gives 1 and 15, shown as 01:15.
            content.text = string.Format(contentStr[(int)contentType], coinLvCDMinutes / 60, coinLvCDMinutes % 60);
            return;
        }
        ok.SetActiveRecursively(false);
        yes.SetActiveRecursively(true);
        no.SetActiveRecursively(true);
        // energyPrice fills {0} where the message has one; other messages ignore it.
        content.text = string.Format(contentStr[(int)contentType], energyPrice);
    }

    public override void OnEscape()
    {
        UIManager.Instance.ClosePopup2();
    }

    //Here are what bound to the buttons in unity
    public void Yes()
    {
        switch (contentType)
        {
            case PopWinContent.LackCoin:
                Close();
                Debug.LogError("打开金币购买界面PopupWin");
                break;
            case PopWinContent.LackGem:
                Close();
                Debug.LogError("打开砖石购买界面PopupWin");
                break;
            case PopWinContent.LackEnegy :
            // These choices close nothing and open nothing here.
            case PopWinContent.CoinLvCD:
                break;
            case PopWinContent.LackGift:
                Close();
                UIManager.Instance.ShowPopup2(WindowName.TurnTableWin);
                break;
            case PopWinContent.LackCarItem:
                Close();
                UIManager.Instance.ShowPopup2(WindowName.TurnTableWin);
                break;
            case PopWinContent.Rate:
                Close();
                break;
        }
    }

    public void No()
    {
        Close();
    }

    public void Close()
    {
        // A popup on the Popup2 layer is closed through ClosePopup2, any other through
        // ClosePopup1.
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
