/*
 * Detail window for GlobalData.SelectedLevel that opens together with the head bar and fills in
 * the title, preview texture, mode name, goal, stars, rewards and best time. GameStart spends one
 * energy point, moves to the level's scene, starts a coin level's cooldown and raises
 * NextLevelIdx. With no energy, it opens the energy purchase popup instead. Back and escape both
 * return to the level-select window.
 */
using UnityEngine;

public class LevelInfoWin : WindowBase {

    public UILabel bestTimeLabel;
    public GameObject[] yellowStars;
    public GameObject[] blueStars;
    public GameObject reward1;
    public GameObject reward2;
    public GameObject reward3;
    public GameObject reward4;
    public UILabel reward1Num;
    public UISprite reward2Icon;
    public UISprite reward3Icon;
    public UISprite reward4Icon;
    public UILabel titleLable;
    public UITexture miniScene;
    public UILabel playerRank;
    public UILabel mode;
    public UILabel goal;

    public override void Hide()
    {
        UIManager.Instance.HideWindow(WindowName.Head);
        gameObject.SetActiveRecursively(false);
        hideFeatureView();
    }

	public override void Show(){
        UIManager.Instance.ShowWindow(WindowName.Head);
        gameObject.SetActiveRecursively(true);
        SetLevelInfo();
        CheckStar();
        ShowReward();
        SetBestTime();
        showFeatureView();
    }

	public void ShowReward(){
        int coin = GameData.Instance.GetLevelReward(3);
        reward1Num.text = "X" + coin;
        int[] drops = GameData.Instance.levelDatas[GlobalData.SelectedLevel].drops;
        // Reward slots 2 to 4 take drops 0 to 2, and each slot with no drop is hidden. More than
        // three drops reaches the default case and leaves all three slots as they were.
        switch (drops.Length)
        {
            case 0:
                reward2.SetActiveRecursively(false);
                reward3.SetActiveRecursively(false);
                reward4.SetActiveRecursively(false);
                break;
            case 1:
                reward2Icon.spriteName = GameData.GetDropSpriteName(drops[0]);
                reward3.SetActiveRecursively(false);
                reward4.SetActiveRecursively(false);
                break;
            case 2:
                reward2Icon.spriteName = GameData.GetDropSpriteName(drops[0]);
                reward3Icon.spriteName = GameData.GetDropSpriteName(drops[1]);
                reward4.SetActiveRecursively(false);
                break;
            case 3:
                reward2Icon.spriteName = GameData.GetDropSpriteName(drops[0]);
                reward3Icon.spriteName = GameData.GetDropSpriteName(drops[1]);
                reward4Icon.spriteName = GameData.GetDropSpriteName(drops[2]);
                break;
            default:
                break;
        }
    }

    public void SetLevelInfo()
    {
        int index = GlobalData.SelectedLevel;
        // Six levels per stage, both numbers starting at 1: index 13 gives 13 / 6 + 1 = 3 and 13 %
        // 6 + 1 = 2, shown as "3-2".
        int stageIdx = index / 6 + 1;
        int levelIdx = index % 6 + 1;
        titleLable.text = stageIdx + "-" + levelIdx; 
        miniScene.mainTexture = GameData.Instance.GetSceneTexture(index);

        GameType gameType = GameData.Instance.GetGameType();
        // Each listed mode writes its display name; any other type leaves the label's previous
        // text.
        switch (gameType)
        {
            case GameType.Racing:
                mode.text = "道具模式";
                break;
            case GameType.Knockout:
                mode.text = "超时模式";
                break;
            case GameType.RacingSpeed:
                mode.text = "竞速模式";
                break;
            case GameType.Coin:
                mode.text = "金币模式";
                break;
            case GameType.Boss:
                mode.text = "领主模式";
                break;
            case GameType.Timing:
                mode.text = "计时模式";
                break;
            default:
                break;
        }

        // Coin levels show no goal; every other mode shows the same bold goal text.
        if (gameType == GameType.Coin)
        {
            goal.text = string.Empty;
        }
        else
        {
            goal.text = "[b]夺冠[-]";
        }
    }

    private void CheckStar()
    {
        // Coin levels hide every star; all other modes show the saved star count for the level.
        if (GameData.Instance.GetGameType() == GameType.Coin)
        {
            ShowStar(-1);
            return;
        }

        ShowStar(PlayerData.GetLevelStar(GlobalData.SelectedLevel));
    }

    /// <summary>
    /// Same mapping as the level button: -1 hides both sets, and 0 to 3 keep that many yellow stars
    /// with blue in the remaining slots.
    /// </summary>
    void ShowStar(int starNum)
    {
        switch (starNum)
        {
            case -1:
                foreach (var item in yellowStars)
                {
                    item.active = false;
                }
                foreach (var item in blueStars)
                {
                    item.active = false;
                }
                break;
            case 0:
                foreach (var item in yellowStars)
                {
                    item.active = false;
                }
                break;
            case 1:
                yellowStars[0].active = false;
                yellowStars[2].active = false;
                blueStars[1].active = false;
                break;
            case 2:
                blueStars[0].active = false;
                blueStars[1].active = false;
                yellowStars[2].active = false;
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

    public override void OnEscape() {
        UIManager.Instance.JumpToNextWin(WindowName.SelectLevelWin);
    }

	public void Back(){
        MyDebug.Log("Back!!!");
		UIManager.Instance.JumpToNextWin(WindowName.SelectLevelWin);
	}

	public void GameStart(){
        // Needs at least one energy point. The scene move is requested first, then in this same
        // call the point is spent, the window is hidden and the records below are written.
        if (EnergyManager.GetEnergy() > 0)
        {
            MyDebug.Log("Game Start!");
            SceneManager.MoveToGameScene(GameData.Instance.GetLevelScene(GlobalData.SelectedLevel));

            EnergyManager.CostOneEnergy();
            Hide();
            if (GameData.Instance.GetGameType() == GameType.Coin)
            {
                // The coin cooldown starts on entry, so the level button shows a countdown when
                // the player comes back to level select.
                PlayerData.SetCoinLvCanPlayTime (GlobalData.SelectedLevel);
            }
            // NextLevelIdx only grows; starting a lower level leaves it unchanged.
            if (GlobalData.SelectedLevel > PlayerData.NextLevelIdx)
            {
                PlayerData.NextLevelIdx = GlobalData.SelectedLevel;
            }
        }
        else
        {
            UIManager.Instance.ShowPopup1(WindowName.BuyEnergy);
        }
	}

    public void showFeatureView()
    {
    }

    public void hideFeatureView()
    {
    }

    void SetBestTime()
    {
        var gameType = GameData.Instance.GetGameType();
        if (gameType == GameType.Coin || gameType == GameType.Knockout)
        {
            bestTimeLabel.enabled = false;
        }
        float time = PlayerData.GetLevelBestTime(GlobalData.SelectedLevel);
        // float.MaxValue marks a level with no recorded time.
        if (time != float.MaxValue)
        {
            bestTimeLabel.enabled = true;
            // For example, 83.456 seconds gives (int)83.456 / 60 = 1 and 83.456 % 60 = 23.456,
            // shown as 01:23.46.
            bestTimeLabel.text = "最佳时间: [ffc011]" + string.Format("{0:00}:{1:00.00}", (int)time / 60, time % 60f);
        }
        else
        {
            bestTimeLabel.enabled = false;
        }
    }

}
