/*
 * One level button on the level-select page. Init stores the level index, fetches the level's data
 * and sets the icon and label. Show then sets the lock state and stars, and for a coin level that
 * is still waiting it enables the component so that Update ticks a countdown. Click stores the
 * chosen level and opens the level info window, unless a coin level is still waiting.
 */
using UnityEngine;
using System;

public class LevelInfo : MonoBehaviour
{
    int lv;

    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private GameObject locked;
    [SerializeField]
    private GameObject[] stars;
    [SerializeField]
    private GameObject[] blueStars;
    [SerializeField]
    private UILabel label;
    public UILabel LevelStarNeed;
    public UILabel timeCountDown;

    private LevelData levelData;

    DateTime endTick;
    TimeSpan timeSpan;

    public void Init( int lv ) {
        this.lv = lv;
        levelData = GameData.Instance.GetLevelData(lv);
        SetLevelInfo();
    }

    public void Show()
    {
        // Update runs only for an unlocked coin level that is still waiting to become playable;
        // every other case leaves the component off.
        enabled = false;
        // A locked level hides every star, shows the stars it needs, and disables its button so it
        // cannot be clicked.
        if (PlayerData.IsLevelLocked(lv))
        {
            ShowStar(-1);
            LevelStarNeed.text = GameData.Instance.GetLevelNeedStars(lv).ToString();
            GetComponent<UIButton>().enabled = false;
        }
        else
        {
            locked.SetActiveRecursively(false);
            if (levelData.gameType == GameType.Coin)
            {
                ShowStar(-1);
                if (!IsCoinLevelCanPlay())
                {
                    timeCountDown.enabled = true;
                    enabled = true;
                }
            }
            else
            {
                ShowStar(PlayerData.GetLevelStar(lv));
            }
        }
    }

    void Update()
    {
        // IsCoinLevelCanPlay also refreshes endTick, which the countdown below reads.
        if (IsCoinLevelCanPlay())
        {
            timeCountDown.enabled = false;
        }
        else
        {
            timeSpan = endTick - DateTime.Now;
            // Hours come from TotalHours, so waits over a day keep counting up, as in 27:05:09,
            // instead of wrapping.
            timeCountDown.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }

    bool IsCoinLevelCanPlay()
    {
        endTick = PlayerData.GetCoinLvCanPlayTime(lv);
        return endTick < DateTime.Now;
    }

    void SetLevelInfo()
    {
        icon.spriteName = levelData.gameType.ToString();
        if ( levelData.gameType == GameType.Boss)
        {
            label.text = "boss";
        }
        else
        {
            // Six levels per stage, both numbers starting at 1: index 7 gives 7 / 6 + 1 = 2 and 7
            // % 6 + 1 = 2, shown as "2-2".
            int stageIdx = lv / 6 + 1;
            int levelIdx = lv % 6 + 1;
            label.text = stageIdx + "-" + levelIdx;
        }
    }

    /// <summary>
    /// -1 hides both sets. Otherwise starNum yellow stars stay visible and blue fills the rest: 0
    /// shows only blue, 1 shows yellow in the middle with blue on either side, 2 shows yellow in
    /// slots 0 and 1 with blue in slot 2, and 3 shows only yellow. Any other value changes nothing.
    /// </summary>
    void ShowStar(int starNum)
    {
        switch (starNum)
        {
            case -1:
                foreach (var item in stars)
                {
                    item.active = false;
                }
                foreach (var item in blueStars)
                {
                    item.active = false;
                }
                break;
            case 0:
                foreach (var item in stars)
                {
                    item.active = false;
                }
                break;
            case 1:
                stars[0].active = false;
                stars[2].active = false;
                blueStars[1].active = false;
                break;
            case 2:
                blueStars[0].active = false;
                blueStars[1].active = false;
                stars[2].active = false;
                break;
            case 3:
                    foreach (var item in blueStars)
                {
                    item.active = false;
                }
                break;
            default:
                break;
        }
    }

    public void Click()
    {
        GlobalData.SelectedLevel = lv;
        MyDebug.Log("Onclick!!!!");
        if (levelData.gameType == GameType.Coin)
        {
            if (!IsCoinLevelCanPlay())
            {
                // timeSpan holds the wait computed by the last Update; it is not recomputed here.
                PopupWin.coinLvCDMinutes = (int)timeSpan.TotalMinutes;
                YAdsController.ShowToast("所需物品不足");
                return;
            }
        }
        GlobalData.SelectedLevel = lv;
        UIManager.Instance.JumpToNextWin(WindowName.LevelInfoWin);
    }
}
