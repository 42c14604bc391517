/*
 * Top bar showing coins, gems, stars and energy, plus a countdown to the next energy point. Update
 * redraws the whole bar through Show whenever coins, gems or energy differ from the values cached
 * at the last Show. It refreshes the countdown every frame. Show also hides the buy buttons it
 * finds by name in the scene.
 */
using UnityEngine;
using System;

public class HeadWin : WindowBase
{
    public UILabel coinNum;
    public UILabel gemNum;
    public UILabel starNum;
    public UILabel lifeNum;
    public UILabel EnergyTimeLeft;

    public UISprite energyTimeBG;

    /// <summary>
    /// Snapshot from the last Show; a mismatch in Update triggers a redraw. Stars are not cached,
    /// so a change in stars alone does not redraw.
    /// </summary>
    private int lastCoinNum;
    private int lastGemNum;
    private int lastEnergyNum;

    DateTime fullTime;
    DateTime current;
    TimeSpan gap;

    public HeadWin()
    {
    }
    public void Start()
    {

    }
    public override void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        gameObject.SetActiveRecursively(true);
        coinNum.text = PlayerData.Coin.ToString();
        gemNum.text = PlayerData.Gem.ToString();
        starNum.text = PlayerData.Stars.ToString();
        lifeNum.text = EnergyManager.GetEnergy().ToString();
        lastGemNum = PlayerData.Gem;
        lastCoinNum = PlayerData.Coin;
        lastEnergyNum = EnergyManager.GetEnergy();

        CheckEnergyFullTime();

        // GameObject.Find searches the whole scene but only among active objects, so a button that
        // is inactive at this moment is not touched.
        GameObject coinButton = GameObject.Find("coinBt");
        if (coinButton != null)
        {
            coinButton.SetActive(false);
        }
        GameObject jewButton = GameObject.Find("jewelBt");
        if (jewButton != null)
        {
            jewButton.SetActive(false);
        }
        GameObject energyButton = GameObject.Find("lifteBt");
        if (energyButton != null)
        {
            energyButton.SetActive(false);
        }
    }

    public void Update()
    {
        if (PlayerData.Gem != lastGemNum || PlayerData.Coin != lastCoinNum || EnergyManager.GetEnergy() != lastEnergyNum)
        {
            Show();
        }
        CheckEnergyFullTime();
    }
    public void CheckEnergyFullTime()
    {
        // The timer stays hidden, and is not worked out, while the energy is full.
        if (!energyTimeBG.enabled && EnergyManager.IsEnergyFull())
        {
            return;
        }

        fullTime = EnergyManager.GetFullTime();
        current = DateTime.Now;

        gap = fullTime - current;

        // Once the full time has passed, the countdown and its background are hidden. With full
        // energy, that hidden state is what the early return above relies on.
        if (gap.TotalSeconds <= 0)
        {
            energyTimeBG.enabled = false;
            EnergyTimeLeft.enabled = false;
            return;
        }

        // The remaining time modulo one refresh period gives the wait for the next single point.
        // For example, with a 10-minute period, 1500 seconds left gives 1500 % 600 = 300, shown as
        // 05:00.
        int seconds = (int)(gap.TotalSeconds) % (EnergyManager.EnergyRefreshMinute * 60);

        EnergyTimeLeft.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        energyTimeBG.enabled = true ;
        EnergyTimeLeft.enabled = true;
    }

    public override void OnEscape()
    {

    }

    public void BuyCoin()
    {
        Debug.LogError("点击购买金币HeadWin");
    }

    public void BuyJew()
    {
        Debug.LogError("点击购买砖石HeadWin");
    }

    public void BuyEnergy()
    {
        Debug.LogError("点击购买能量HeadWin?");
    }

}
