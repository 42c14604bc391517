/*
 * End-of-race results window. Show keeps only the root active and starts ShowCor. ShowCor shows
 * the big rank sprite, waits, runs the boss step on boss levels, then opens the full window. From
 * then on it refreshes the result rows once per second from GameManager's record: ShowGetOffPlayer
 * for knockout games, ShowRecord otherwise. Along the way it saves the player's stars and best
 * time. Continue works out rewards and moves on to the reward window, or to GetObjectWin when an
 * item dropped.
 */
using System.Collections;
using UnityEngine;

public class RecordWin : WindowBase
{
    public UILabel bestTimeLabel;
    public RankRecord[] ranks;
    public UILabel titleLable;
    public UITexture miniScene;

    public UISprite rank;
    public UILabel rankTailer;

    private bool foundPlayer;
    public int coinNum;

    /// <summary>
    /// The values 255, 192, 17 divided by 255 give about (1, 0.75, 0.07, 1) in Unity's 0-1 color
    /// range.
    /// </summary>
    private Color yellow = new Color(255, 192, 17, 255) / 255;

    /// <summary>
    /// Index 0 is left empty so a rank from 1 to 6 indexes both arrays directly.
    /// </summary>
    private string[] rankStr = { "", "No1", "No2", "No3", "No4", "No5", "No6" };	//Spritename
    private string[] rankTailerStr = { "", "ST", "ND", "RD", "TH", "TH", "TH" };	//RankTailer text

    /// <summary>
    /// Stays -1 until the player's row is found in knockout mode. After that it holds the lowest
    /// filled index seen, and 0 stops further refreshes.
    /// </summary>
    private int biggestRank = -1;
    /// <summary>
    /// Highest result index that ShowRecord has shown so far; -1 means none yet.
    /// </summary>
    private int lastRK = -1;

    //result;
    public int dropItem1 = -1;
    public int dropItem2 = -1;

    //Here are implementation of the Window class
    //implementation of the abstract methods
    public override void Hide()
    {
        gameObject.SetActiveRecursively(false);
        hideFeatureView();
    }

    public override void Show()
    {
        gameObject.SetActiveRecursively(false);
        gameObject.active = true; //先隐藏,等到有成绩时再显示 不然会加载一个Rank.tga
        StartCoroutine("ShowCor");
    }

    public void showFeatureView()
    {

    }

    public void hideFeatureView()
    {

    }

    IEnumerator ShowCor()
    {
        ShowBigRank();
        yield return new WaitForSeconds(1.2f);

        if (GameManager.Instance.IsBossLv())
        {
            GameManager.Instance.BossLvStart();
            yield return new WaitForSeconds(0.3f);
        }

        ShowRecordWin();
    }

    private void ShowBigRank()
    {
        int playerRank = GetPlayerRank();
        GlobalData.rank = playerRank;
        rank.gameObject.active = true;
        rankTailer.gameObject.active = true;
        rank.spriteName = rankStr[playerRank];
        rankTailer.text = rankTailerStr[playerRank];
        // Ranks 1 to 3 play the win sound; all others play the lose sound.
        if (playerRank <= 3)
        {
            AudioManager.Instance.PlayWin();
        }
        else
        {
            AudioManager.Instance.PlayLose();
        }

    }

    private void ShowRecordWin()
    {
        gameObject.SetActiveRecursively(true);
        rank.gameObject.active = false;
        rankTailer.gameObject.active = false;
        SetLevelInfo();

        if (GlobalData.gameType == GameType.Knockout)
        {
            // Starts at once and repeats every second.
            InvokeRepeating("ShowGetOffPlayer", 0, 1);
        }
        else
        {
            InvokeRepeating("ShowRecord", 0, 1);
        }

        TweenScale ts = GetComponent<TweenScale>();
        if (ts)
        {
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        showFeatureView();
    }

    public void SetLevelInfo()
    {
        int lv = GlobalData.SelectedLevel;
        // Six levels per world: index 7 gives world 2, level 2, shown as "2-2".
        int world = lv / 6 + 1;
        int level = lv % 6 + 1;
        titleLable.text = world + "-" + level;
        miniScene.mainTexture = GameData.Instance.GetSceneTexture(GlobalData.SelectedLevel);
    }

    //KnockOut
    private void ShowGetOffPlayer()
    {
        if (biggestRank == 0) { return; }
        RacingResultData[] results = GameManager.Instance.GetRecord();
        // Once the player is found, only rows above it are refreshed. The first filled index met
        // lowers biggestRank, so once row 0 is filled the next tick returns at the top.
        if (biggestRank != -1)
        {
            for (int cnt = biggestRank, i = 0; i < cnt; i++)
            {
                if (results[i] != null)
                {
                    if (i < biggestRank)
                    { biggestRank = i; }
                    ranks[i].name.text = results[i].characterName.ToLower();
                    float time = results[i].time;
                    // mm:ss.ss format: 83.456 seconds prints as 01:23.46.
                    ranks[i].time.text = string.Format("{0:00}:{1:00.00}", (int)time / 60, time % 60);
                }
            }
        }
        else
        {
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i] == null)
                {
                    // Empty rows are hidden only after the player's row has been passed, so empty
                    // rows above it stay visible.
                    if (foundPlayer)
                    { ranks[i].gameObject.SetActiveRecursively(false); }
                    continue;
                }
                ranks[i].name.text = results[i].characterName.ToLower();
                float time = results[i].time;
                ranks[i].time.text = string.Format("{0:00}:{1:00.00}", (int)time / 60, time % 60);
                if (results[i].isUser)
                {
                    foundPlayer = true;
                    ranks[i].rk.color = yellow;
                    ranks[i].name.color = yellow;
                    ranks[i].time.color = yellow;
                    CheckStar(results[i]);
                    biggestRank = i;
                }
            }
        }
    }
    //Racing
    public void ShowRecord()
    {
        RacingResultData[] results = GameManager.Instance.GetRecord();
        // Waits until the slot just after the last shown row is filled. With lastRK at -1 it
        // checks slot 0, and once the last slot has been shown it stops updating.
        if (lastRK == results.Length - 1 || results[lastRK + 1] == null)
        {
            return;
        }
        for (int i = 0; i < results.Length; i++)
        {
            if (results[i] == null)
            {
                ranks[i].gameObject.SetActiveRecursively(false);
                continue;
            }
            if (i > lastRK) { lastRK = i; }
            ranks[i].gameObject.SetActiveRecursively(true);
            ranks[i].name.text = results[i].characterName.ToLower();
            float time = results[i].time;
            ranks[i].time.text = string.Format("{0:00}:{1:00.00}", (int)time / 60, time % 60);
            if (results[i].isUser)
            {
                ranks[i].rk.color = yellow;
                ranks[i].name.color = yellow;
                ranks[i].time.color = yellow;
                // The best time is written again on every refresh, and only drops. Stars and their
                // analytics event are checked once, when the player's row first shows.
                CheckBestTime(results[i].time);
                if (!foundPlayer)
                {
                    CheckStar(results[i]);
                }
                foundPlayer = true;
            }
        }
    }

    private int GetPlayerRank()
    {
        RacingResultData[] results = GameManager.Instance.GetRecord();
        for (int i = 0; i < results.Length; i++)
        {
            if (results[i] != null && results[i].isUser)
            {
                // Returns the rank stored in the player's entry. With no player entry it logs an
                // error and falls back to rank 1.
                return results[i].rank;
            }
        }
        Debug.LogError("GetPlayerRank");
        return 1;
    }

    private void CheckStar(RacingResultData result)
    {
        // Outside boss games, ranks 1, 2 and 3 earn 3, 2 and 1 stars, and lower ranks earn 0. In
        // boss games only first place earns stars, and it earns 3.
        int newStars = GlobalData.gameType != GameType.Boss ? (result.rank < 4 ? 4 - result.rank : 0) : (result.rank == 1 ? 3 : 0);
        GlobalData.starNum = newStars;

        FlurryManager.GameResult(GlobalData.SelectedLevel, newStars);

        // Coin games report the result but save no stars.
        if (GlobalData.gameType == GameType.Coin)
        { return; }

        int savedStars = PlayerData.GetLevelStar(GlobalData.SelectedLevel);
        if (newStars > savedStars)
        {
            PlayerData.SetLevelStar(GlobalData.SelectedLevel, newStars);
            // Only the gain is added to the total: with 1 saved and 3 new, the total rises by 2.
            PlayerData.Stars = PlayerData.Stars + newStars - savedStars;

        }

    }

    private void CheckBestTime(float t)
    {
        bestTimeLabel.enabled = true;
        float lastBestTime = PlayerData.GetLevelBestTime(GlobalData.SelectedLevel);
        // Only a faster time is stored, and the label always shows the stored best.
        if (t < lastBestTime)
        {
            lastBestTime = t;
            PlayerData.SetLevelBestTime(GlobalData.SelectedLevel, lastBestTime);

        }

        //显示 最佳时间
        bestTimeLabel.text = "最佳时间: [ffc011]" + string.Format("{0:00}:{1:00.00}", (int)lastBestTime / 60, lastBestTime % 60);
    }

    public override void OnEscape()
    {
    }


    //Here are what bound to the buttons in unity
    public void Continue()
    {
        // CalcReward runs first, and its results are then copied from rewardCalc.
        GameManager.Instance.rewardCalc.CalcReward();
        dropItem1 = GameManager.Instance.rewardCalc.dropItem1;
        dropItem2 = GameManager.Instance.rewardCalc.dropItem2;
        coinNum = GameManager.Instance.rewardCalc.coinNum;
        // -1 means no item dropped, so the plain reward window follows.
        if (dropItem1 == -1)
        {
            UIManager.Instance.JumpToNextWin(WindowName.RewardWin);
        }
        else
        {
            ShowGetObjectWin();
        }
        // Level 0 reports tutorial step 1004 only while the tutorial is unfinished; level 1
        // reports 1009 every time.
        if (GlobalData.SelectedLevel == 0 && !PlayerTutorialData.HasFinishedTutorial())
        {
            FlurryManager.TutorialPass(1004);
        }
        else if (GlobalData.SelectedLevel == 1) 
        {
            FlurryManager.TutorialPass(1009);
        }
    }

    public void ShowGetObjectWin()
    {
        if (dropItem1 == -1)
        {
            return;
        }
        // Past the guard, dropItem1 is always set, so the count is 2, or 3 with a second drop.
        // Slot 0 always holds the coins.
        int rewardCnt = 1;
        if (dropItem2 != -1)
        { rewardCnt = 3; }
        else if (dropItem1 != -1)
        { rewardCnt = 2; }
        // The arrays are placed in GetObjectWin's static fields before the jump to that window.
        GetObjectWin.getSpriteNum = new int[rewardCnt];
        GetObjectWin.getSpriteName = new string[rewardCnt];
        GetObjectWin.getSpriteName[0] = "CoinReward";
        GetObjectWin.getSpriteNum[0] = coinNum;
        if (dropItem1 != -1)
        {
            GetObjectWin.getSpriteName[1] = GameData.GetDropSpriteName(dropItem1);
            GetObjectWin.getSpriteNum[1] = 1;
        }
        if (dropItem2 != -1)
        {
            GetObjectWin.getSpriteName[2] = GameData.GetDropSpriteName(dropItem2);
            GetObjectWin.getSpriteNum[2] = 1;
        }
        UIManager.Instance.JumpToNextWin(WindowName.GetObjectWin);
    }


}
