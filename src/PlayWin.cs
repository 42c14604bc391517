/*
 * Title window. On first creation in a run it opens the turntable popup after a short delay. Its
 * Play button sends a player who has not finished the tutorial straight to a fixed level scene,
 * and everyone else to the main window.
 */
using UnityEngine;

public class PlayWin : WindowBase
{

    public UISprite redDot;
    public bool isFirst;
    private static bool hasShowTurnTable = false;

    //Here are implementation of the Window class
    public void Awake()
    {
		// The price is forced to zero, so the check below depends only on the static flag, which
		// limits the popup to once per run.
		PlayerData.TurnTablePrice = 0;
        if (PlayerData.TurnTablePrice == 0 && !hasShowTurnTable) 
        { 
            // Invoke calls TurnTable by name after 0.2 seconds.
            Invoke("TurnTable", 0.2f);
        }    
    }

    //implementation of the abstract methods
    public override void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        gameObject.SetActiveRecursively(true);
        Debug.LogError("PlayWin脚本刚进来时调用");
        // The first loaded Font asset found is handed to AndroidController.
        Font[] fonts = Resources.FindObjectsOfTypeAll(typeof(Font)) as Font[];
        if (fonts.Length > 0)
        {
            AndroidController.uIFont = fonts[0];
        }
        GameObject more = GameObject.Find("MoreGames");
        if (more != null)
        {
            more.SetActive(false);
        }
    }

    private void HideMoreGameDot()
    {
        redDot.enabled = false;
    }

    private void ShowAd()
    {
    }

    public override void OnEscape()
    {
        UIManager.Instance.ShowPopup1(WindowName.ExitWin);
    }

    //Here are what bound to the buttons in unity
    public void Play()
    {
        if (isFirst) { FlurryManager.TutorialPass(1001);} //analytics new game

        if(!PlayerTutorialData.HasFinishedTutorial()){

			PlayerTutorialState state  = PlayerTutorialData.TutorialState;
            // NewComer plays level 0 and Level1 plays level 1. Any other unfinished state makes
            // Play do nothing.
            if (state == PlayerTutorialState.NewComer)
            {
                GlobalData.SelectedLevel = 0;
            }
            else if(state == PlayerTutorialState.Level1)
            {
                GlobalData.SelectedLevel = 1;
            }
            else
                return;

			SceneManager.MoveToGameScene(GameData.Instance.GetLevelScene(GlobalData.SelectedLevel));
		}
		else
        {
            UIManager.Instance.JumpToNextWin(WindowName.MainWin);
        }
	}

	public void Setting() 
	{
		UIManager.Instance.JumpToNextWin(WindowName.Setting);
	}

    public void TurnTable()
    {
        hasShowTurnTable = true;
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
    }

    public void MoreGame()
    {
        Debug.LogError("点击更多游戏");
    }
}
