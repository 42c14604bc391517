/*
 * Runs the tutorial and race dialogs. Each call to NextStep asks TutorialData for the next step
 * type, then either shows a line and waits for a tap, shows the steering choice, or closes the
 * dialog and hands control to GameManager or UIManager. Steps that point at a garage control hook
 * that control's click, so pressing it reopens the dialog through UIManager.ShowDialog; the hook
 * removes itself after one click. The speaker's head is shown for the first line and swapped only
 * when a different character speaks.
 */
using UnityEngine;

/// <summary>
/// The tutorial and race dialogs: runs TutorialData's steps for GlobalData.tutorialType, one
/// GetShowType() step at a time; a tap on the dialog moves on from a line.
/// </summary>
public class DialogWin : WindowBase
{
	public UILabel line;
	public GameObject choice;
	public GameObject steerHint;

	/// <summary>
	/// Taps count only while a line or the steer hint is up, so a tap cannot skip the steering
	/// choice.
	/// </summary>
	private bool waitTap;
	/// <summary>
	/// Set by the first Speak and never cleared in this class, so Close hides the head only once
	/// one has been shown.
	/// </summary>
	private bool headShown;
	private CharacterName speaker;

	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		choice.SetActiveRecursively(false);
		steerHint.SetActiveRecursively(false);
		// Every opening of the dialog advances TutorialData by one step.
		NextStep();
	}

	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public override void OnEscape()
	{
	}

	void OnClick()
	{
		if (waitTap)
		{
			NextStep();
		}
	}

	void NextStep()
	{
		// Cleared first, so taps during steps that close the dialog or show the choice do nothing.
		waitTap = false;
		steerHint.SetActiveRecursively(false);
		switch (TutorialData.GetShowType())
		{
			case TutorialShowType.ShowLine:
				Speak(LineSpeaker(), TutorialData.GetNextStr());
				break;
			case TutorialShowType.ShowNormalLine:
				Speak(PlayerData.character, TutorialData.GetNextStr());
				break;
			case TutorialShowType.ShowBossLine:
				Speak(CharacterName.Shylock, TutorialData.GetBossLine(GlobalData.SelectedLevel, BossLine()));
				break;
			case TutorialShowType.ShowSteeringType:
				choice.SetActiveRecursively(true);
				break;
			case TutorialShowType.ShowSteer:
				steerHint.SetActiveRecursively(true);
				waitTap = true;
				break;
			case TutorialShowType.ShowCarMove:
				Close();
				GameManager.Instance.TutorialGo();
				break;
			case TutorialShowType.ShowBrake:
				Close();
				UIManager.Instance.TutorialShowBrake();
				break;
			case TutorialShowType.ShowStartProp:
				Close();
				UIManager.Instance.TutorialShowStartProp();
				break;
			case TutorialShowType.ShowCar:
				Close();
				UIManager.Instance.TutorialShowCar();
				// A click on the scene object named "car" brings the dialog back.
				ResumeOnClick(GameObject.Find("car"));
				break;
			case TutorialShowType.ShowCarUpdateInfo:
				Close();
				UIManager.Instance.TutorialShowCarUpdate();
				// Items are indexed by CarUpadeteType, so the garage rows must follow the enum's
				// order for this to reach the MaxSpeed row's info button.
				ResumeOnClick(UIManager.Instance.GetWindow(WindowName.CarData).GetComponent<CarData>().items[(int)CarUpadeteType.MaxSpeed].GetComponent<CarUpateItem>().info);
				break;
			case TutorialShowType.ShowAddDrop:
				Close();
				UIManager.Instance.TutorialAddDrop();
				break;
			case TutorialShowType.ShowLevelUp:
				Close();
				UIManager.Instance.TutorialShowLevelUp();
				break;
			case TutorialShowType.JumpLv2:
				Close();
				// Level 2 is set before the scene move, so the new scene reads it.
				GlobalData.SelectedLevel = 2;
				SceneManager.MoveToGameScene(GameData.Instance.GetLevelScene(GlobalData.SelectedLevel));
				break;
			case TutorialShowType.GameStart:
				Close();
				GameManager.Instance.DialogOver();
				// Only the Move and StartProp tutorials are marked finished at race start.
				if (GlobalData.tutorialType == TutorialType.Move || GlobalData.tutorialType == TutorialType.StartProp)
				{
					PlayerTutorialData.FinishedCurrentTutorial();
				}
				break;
		}
	}

	/// <summary>Shylock speaks the taunt that opens the start-prop stage; the player's driver the rest.</summary>
	CharacterName LineSpeaker()
	{
		// Only step 1 of the start-prop stage is Shylock's taunt.
		bool taunt = GlobalData.tutorialType == TutorialType.StartProp && TutorialData.stage3Step == 1;
		return taunt ? CharacterName.Shylock : PlayerData.character;
	}

	/// <summary>The boss's challenge before the race; on the results, his line for the player's win or loss.</summary>
	BossLineType BossLine()
	{
		if (!GameManager.Instance.finishRacing)
		{
			return BossLineType.Start;
		}
		// Rank 1 counts as a win; any other rank is a loss.
		return GlobalData.rank == 1 ? BossLineType.Win : BossLineType.Lose;
	}

	void Speak(CharacterName cn, string text)
	{
		if (!headShown || cn == speaker)
		{
			UIManager.Instance.ShowDialogPeople(cn);
		}
		else
		{
			UIManager.Instance.ChangeDialogPeople(cn);
		}
		headShown = true;
		speaker = cn;
		line.text = text;
		waitTap = true;
	}

	public void ChooseTouch()
	{
		Choose(ControlType.Touch);
	}

	public void ChooseAcceleration()
	{
		Choose(ControlType.Acceleration);
	}

	void Choose(ControlType type)
	{
		PlayerData.SetControlType(type);
		choice.SetActiveRecursively(false);
		NextStep();
	}

	void ResumeOnClick(GameObject go)
	{
		UIEventListener.Get(go).onClick += Resume;
	}

	void Resume(GameObject go)
	{
		// The handler removes itself, so later clicks on the control do not reopen the dialog.
		UIEventListener.Get(go).onClick -= Resume;
		UIManager.Instance.ShowDialog();
	}

	void Close()
	{
		if (headShown)
		{
			UIManager.Instance.HideDialogPeople();
		}
		UIManager.Instance.HideDialog();
	}
}
