/*
 * Static fields that carry choices between screens and scenes, above all the selected level that
 * GameData's level getters index by, plus game type, car, window and tutorial flags.
 */
using UnityEngine;

public class GlobalData {
	public static int	SelectedLevel = 2;
	public static int	starNum;
	public static int   ShopPageIdx = -1;
	
	public static CarUpadeteType carUpdateType;

	public static GameType gameType = GameType.Racing;
	public static CarName carName;

	public static WindowName startWindowName = WindowName.PlayWin;
	public static int rank = 1;

	public static bool ShowAd = true;
	public static TutorialType tutorialType;



	public static bool IsInTutorial =false;
}
