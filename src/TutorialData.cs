/*
 * Holds static tutorial state: the order of what each tutorial shows next, and its dialogue lines.
 * GetShowType and GetNextStr read GlobalData.tutorialType and advance a per-tutorial counter on
 * every call, so each call moves the tutorial one step forward. InitData resets all counters.
 * GetBossLine picks boss dialogue from the level index.
 */
using UnityEngine;

public class TutorialData {

	/// <summary>
	/// Next index into the matching order array. stage4Step is shared by the coin, knockout and
	/// boss orders.
	/// </summary>
	public static int stage1Step = 0;
	public static int stage2Step = 0;
	public static int stage3Step = 0;
	public static int stage4Step = 0;

    static TutorialShowType[] stage1Order = new TutorialShowType[]
    { 
        TutorialShowType.ShowLine,
        TutorialShowType.ShowSteeringType,
        TutorialShowType.ShowCarMove,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowSteer,
        TutorialShowType.ShowLine, 
        TutorialShowType.ShowBrake,
        TutorialShowType.ShowLine,
        TutorialShowType.GameStart
    };
    static TutorialShowType[] stage2Order = new TutorialShowType[]
    { 
        TutorialShowType.ShowLine,
        TutorialShowType.ShowCar,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowCarUpdateInfo,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowAddDrop,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowLevelUp,
        TutorialShowType.ShowLine,
        TutorialShowType.JumpLv2
    };
    static TutorialShowType[] stage3Order = new TutorialShowType[]
    { 
        TutorialShowType.ShowLine,
        TutorialShowType.ShowNormalLine,
        TutorialShowType.ShowCarMove,
        TutorialShowType.ShowLine,
        TutorialShowType.ShowStartProp,
        TutorialShowType.ShowLine,
        TutorialShowType.GameStart
    };
    static TutorialShowType[] bossOrder = new TutorialShowType[]
    {
        TutorialShowType.ShowBossLine,
        TutorialShowType.GameStart
    };
    static TutorialShowType[] matchOrder = new TutorialShowType[]
    {
        TutorialShowType.ShowLine, 
        TutorialShowType.GameStart
    };

    /// <summary>
    /// Boss stages, one-based. GetBossLine compares against lv + 1, since lv is the zero-based
    /// level index.
    /// </summary>
    static int[] bossLvs = new int[] { 12, 24, 36, 48, 60 };

    /// <summary>
    /// Next line index into lines1, lines2 and lines3 respectively.
    /// </summary>
    static int dialog1Indx = 0;
    static int dialog2Indx = 0;
    static int dialog3Indx = 0;

    public static string[] lines1 = new string[] 
    { 
        "嗨,你来了.夏洛克已经买了村民来占领这个岛屿.我们打算打败他!",
        "你不熟悉吗?点击屏幕两侧转动方向.",
        "你不熟悉吗?旋转屏幕控制车辆转向.",
        "右下按钮是刹车,按住停下你的车!",
        "记住,我们是自动加速并且以你选择的方式控制方向的."
    };
    public static string[] lines2 = new string[] 
    {
        "我父亲有一个可以升级汽车的车库.",
        "选择要升级的属性,现在让我们升级最大速度.",
        "升级需要零件和金币,你可以在指定的地方得到它们.",
        "零件是礼物送给你的,现在升级最大速度.",
        "太棒了!让我们试试我们的新车。"
    };
    public static string[] lines3 = new string[] 
    {
        "哈哈哈，你想停止我的计划吗？ 别做梦了！",
        "我们要打败他！",
        "在这个关卡，你可以选择一个免费道具使用。 点击空白区域跳过！",
        "让我们成为胜利者并摧毁夏洛克的阴谋."
    };
    /// <summary>
    /// Three lines per boss, in bossLvs order. GetBossLine adds the type's integer value to three
    /// times the boss index.
    /// </summary>
    public static string[] lines4 = new string[] 
    {
        //第一次
        "让我测试一下你的技巧!",
        "我们现在可以打败夏洛克了!",
        "你需要多加练习.",
        //第2次
        "你不能打败我.",
        "好吧，这次我来帮你!",
        "忘了它吧!",
        //第3次
        "你不能失去我的手.",
        "让我们拯救我们的岛屿!",
        "现在先喂我的牛吧!",
        //第4次
        "摇滚!摇滚!摇滚!",
        "什么?要我帮你吗?好的,没问题!",
        "摇滚!摇滚!摇滚!",
        //第5次
        "别浪费时间了，这个岛是我的!",
        "哦!我会回来的!",
        "这个岛会是我的!哈哈哈!"
    };

    public static string GetBossLine(int lv, BossLineType type) 
    {
        // A level not found in bossLvs keeps step 0 and gets the first boss's lines. Example: lv
        // 23 matches 24 at index 1, so lines4[3 + type] is returned.
        int step = 0;
        for (int i = 0; i < bossLvs.Length; i++)
        {
            if (bossLvs[i] - 1 == lv)
            {
                step = i;
            }
        }
        return lines4[step * 3 + (int)type];
    }

    public static TutorialShowType GetShowType()
    {
        switch (GlobalData.tutorialType)
        {
            case TutorialType.Move:
                // Every step after the first reports progress as the step plus 100, for example
                // 103 when stage1Step is 3. The start-prop tutorial adds 200 instead.
                if(stage1Step != 0)
                {
                    FlurryManager.TutorialPass(stage1Step + 100);
                }
                // Returns the current entry, then advances the counter.
                return stage1Order[stage1Step++];
            case TutorialType.CarUpdate:
                return stage2Order[stage2Step++];
            case TutorialType.StartProp:
                if (stage3Step != 0)
                {
                    FlurryManager.TutorialPass(stage3Step + 200);
                }
                return stage3Order[stage3Step++];
            case TutorialType.Coin:
            case TutorialType.Knockout:
                // Coin and knockout both use matchOrder, and they share the stage4Step counter
                // with the boss order.
                return matchOrder[stage4Step++];
            case TutorialType.Boss:
                return bossOrder[stage4Step++];


            // Unknown tutorial types log an error and fall back to ShowLine.
            default:
                Debug.LogError("TutorialShowType");
                return TutorialShowType.ShowLine;
        }
    }

    /// <summary>
    /// Must run before a tutorial is replayed, because all the counters are static and keep their
    /// values between uses.
    /// </summary>
    public static void InitData()
    {
        stage1Step = 0;
        stage2Step = 0;
        stage3Step = 0;
        stage4Step = 0;
        dialog1Indx = 0;
        dialog2Indx = 0;
        dialog3Indx = 0;
    }

    public static string GetNextStr()
    {
        // lines1[1] and lines1[2] are alternatives for the two control types. Acceleration gets
        // index 2 and any other type gets index 1. Adding 2 skips both, so the next call returns
        // lines1[3].
        if (GlobalData.tutorialType == TutorialType.Move && dialog1Indx == 1)
        {
            if(PlayerData.controlType == ControlType.Acceleration)
            {
                string line = lines1[dialog1Indx + 1];
                dialog1Indx += 2;
                return line;
            }
            else
            {
                string line = lines1[dialog1Indx];
                dialog1Indx += 2;
                return line;
            }
        }



        switch (GlobalData.tutorialType)
        {
            case TutorialType.Move:
                return lines1[dialog1Indx++];
            case TutorialType.CarUpdate:
                return lines2[dialog2Indx++];
            case TutorialType.StartProp:
                return lines3[dialog3Indx++];
            case TutorialType.Coin:
                return GetCoinLine();
            case TutorialType.Knockout:
                return GetKnockoutLine();
            // Any other tutorial type, including Boss, gets an empty string; boss lines come from
            // GetBossLine.
            default:
                return string.Empty;
        }
    }

    public static string GetCoinLine()
    {
        return "收集更多的金币,你会得到更多的结算.";
    }

    public static string GetKnockoutLine()
    {
        return "嗯,最后一名选手将每15秒被淘汰一次!快点,超越他!";
    }
}
