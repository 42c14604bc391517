/*
 * Builds the post-level reward screen. Awake reads the coins and up to two drop items from
 * GameManager's reward calculation and credits them to PlayerData at once. Show then loads the
 * star burst effect and fills in the rank, level title, stars and reward icons. The Double
 * purchase flag is sampled in Awake and compared again on each show, so coins bought as a double
 * after Awake are credited exactly once. Retry and Next leave the screen through restart or scene
 * changes.
 */
using UnityEngine;
using System;

public class RewardWin: WindowBase {
	public RankRecord[] ranks;
	public GameObject[] yellowStars;
	public GameObject[] blueStars;
	public GameObject reward1;
	public GameObject reward2;
	public GameObject reward3;
	public UILabel reward1Num;
	public UISprite reward2Icon;
	public UISprite reward3Icon;
	public UILabel titleLable;
	public UITexture miniScene;
	public UILabel playerRank;
	public GameObject doubleBt;
	/// <summary>
	/// Coins earned this round; doubled in place once a late double purchase is applied, so
	/// ShowReward displays the doubled figure.
	/// </summary>
	private int coinNum;
	/// <summary>
	/// -1 means no item dropped; ShowReward hides the matching reward slot for -1.
	/// </summary>
	private int dropItem1 = -1;
	private int dropItem2 = -1;
	
	private bool hasBuyDouble; // mark whether player bought double before game over

	/// <summary>
	/// One world position per star slot, indexed by star number 0..2 in SetStarBoom.
	/// </summary>
	private Vector3[] starBoomPositions = {new Vector3(0, 0.68f, -1),new Vector3(-0.31f, 0.6f, -1),new Vector3(0.31f, 0.6f, -1)};
	private bool hasStart;
	private GameObject starBoom;
	/// <summary>
	/// Indexed by GlobalData.rank-1, so rank must be 1..6.
	/// </summary>
	private string[] rankTexts = new string[]{"第1", "第2", "第3", "第4", "第5", "第6"};
	
	/// <summary>
	/// Rewards are credited here, before any show, so showing the window again never pays them
	/// twice.
	/// </summary>
	public void Awake() {
		coinNum = GameManager.Instance.rewardCalc.coinNum;
		dropItem1 = GameManager.Instance.rewardCalc.dropItem1;
		dropItem2 = GameManager.Instance.rewardCalc.dropItem2;

		// get reward points
		hasBuyDouble = PlayerData.HasBuyDouble;
		PlayerData.Coin+=coinNum;
		if(dropItem1 != -1){
			PlayerData.AddDrop(dropItem1,1);
		}
		if(dropItem2 != -1){
			PlayerData.AddDrop(dropItem2,1);
		}
	}

	void Start () {
		hasStart = true;
		
		GameObject go = GameObject.Find("Double");
		if(go != null){
			go.SetActive(false);
		}
	}

	public override void Hide() {
		UIManager.Instance.HideWindow (WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// On Low quality no effect is loaded and SetStarBoom does nothing; if the prefab is missing,
	/// Show returns before the window is displayed.
	/// </summary>
	public override void Show () {
		if(QualityManager.CurrentQuality!=Quality.Low){
			if(starBoom == null){
				UnityEngine.Object prefab = Resources.Load("UI/StarBoom");
				if(prefab == null){
					return;
				}
				starBoom =Instantiate(prefab) as GameObject;
				starBoom.active = false;
			}
		}
		
		ShowRewardWin ();
	}
	
	public void  ShowRewardWin () {
		UIManager.Instance.ShowWindow (WindowName.Head);
		gameObject.SetActiveRecursively(true);

		// if player has bought double, doubleBt is deActive
		if(PlayerData.HasBuyDouble){
			doubleBt.SetActiveRecursively(false);
		}

		playerRank.text = rankTexts[GlobalData.rank-1];
		SetLevelInfo();
		ShowStar(GlobalData.starNum);

		// Double bought after Awake: credit the coins a second time and show twice the amount,
		// e.g. 50 becomes 100, once.
		if(PlayerData.HasBuyDouble && !hasBuyDouble){
			hasBuyDouble = true;
			PlayerData.Coin+=coinNum;
			coinNum = coinNum*2;
		}
		
		ShowReward();
	}

	public override void OnEscape ()
	{

	}
	
	public void  ShowReward () {
		if (coinNum == 0) {
			reward1.SetActiveRecursively(false);
		} else {
			reward1Num.text ="X"+coinNum;
			if(PlayerData.HasBuyDouble){
				reward1Num.color=new Color(1,1,0);
			}
		}
		
		if (dropItem1 == -1) {
			reward2.SetActiveRecursively(false);
		} else {
			reward2Icon.spriteName=GameData.GetDropSpriteName(dropItem1);
		}
		
		if (dropItem2 == -1) {
			reward3.SetActiveRecursively(false);
		} else {
			reward3Icon.spriteName=GameData.GetDropSpriteName(dropItem2);
		}
	}
	
	public void  SetLevelInfo () {
		int idx=GlobalData.SelectedLevel;
		int chapterId =idx/6+1;
		int levelId =idx%6+1;
		
		titleLable.text =chapterId+"-"+levelId;
		miniScene.mainTexture=GameData.Instance.GetSceneTexture(GlobalData.SelectedLevel ) ;
	}
	
	/// <summary>
	/// Hides only the yellow stars that were not earned and the blue stars that cover earned slots;
	/// for 1 star, yellow 1 and 2 and blue 0 go off, leaving yellow 0 and blue 1 and 2.
	/// </summary>
	private void ShowStarsAtOnce(int starNum){
		switch(starNum){
		     case 0:
			   for(int i=0;i<yellowStars.Length;i++){
				   yellowStars[i].active = false;
			   }
			break;
		case 1:
		   
		   yellowStars[1].active = false;
		   yellowStars[2].active = false;
		   blueStars[0].active = false;
		   break;
		case 2:
		  
		   blueStars[0].active = false;
		   blueStars[1].active = false;
		   yellowStars[2].active = false;
		   break;
		case 3:
		    for(int i=0;i<blueStars.Length;i++){
			   blueStars[i].active = false;
		   }
		   break;
		}
	}
	
	/// <summary>
	/// Coin mode hides every star; otherwise stars appear at once if Start has already run, or are
	/// animated the first time the window is shown, before Start.
	/// </summary>
	private void ShowStar (int starNum) {
		if(GameManager.Instance.gameType == GameType.Coin){
			for(int i=0;i< yellowStars.Length;i++){
				yellowStars[i].active = false;
			}
			for(int i=0;i<  blueStars.Length;i++){
				blueStars[i].active =false;
			}
			return;
		}

		if(hasStart){
			ShowStarsAtOnce(starNum);
			return;
		}
		
		if (starNum == 0) {
			for(int i=0;i< yellowStars.Length;i++){
				yellowStars[i].active = false;
			}
			return;
		}
		
		for(int i=0;i< yellowStars.Length;i++){
			yellowStars[i].active = false;
		}
		
		for(int i=0;i<  blueStars.Length;i++){
			blueStars[i].active = false;
		}

		StartCoroutine("ShowStartIE");
	}
	
	/// <summary>
	/// Reads starNum again rather than taking it as a parameter; ShowStar starts this only when
	/// starNum is above zero, so star 0 is always lit.
	/// </summary>
	private System.Collections.IEnumerator ShowStartIE () {
		int starNum = GlobalData.starNum;
		
		yellowStars[0].active = true;
		yield return  new WaitForSeconds (0.12f);
		SetStarBoom(0);
		AudioManager.Instance.PlayGetStar();
		yield return  new WaitForSeconds (0.25f);
		
		for(int i=1;i< starNum;i++){
			yellowStars[i].active = true;
			yield return  new WaitForSeconds (0.12f);
			SetStarBoom(i);
			AudioManager.Instance.PlayGetStar();
			yield return  new WaitForSeconds (0.25f);
		}
		
		yield return  new WaitForSeconds (0.1f);
		// Fills the unearned slots with blue stars, e.g. starNum 2 lights blue 2 only.
		for(int i=starNum;i< 3;i++){
			blueStars[i].active = true;
		}
	}
	
	private void SetStarBoom (int pos ) {
		if (starBoom==null) return;
		
		// pos indexes starBoomPositions, so it must be 0..2, matching the three star slots.
		starBoom.transform.position=starBoomPositions[pos];
		starBoom.active=true;
		
		starBoom.GetComponent<ParticleSystem>().Play();
	}
	
	/// <summary>
	/// Opens the purchase popup; the bought double is credited by the HasBuyDouble check in
	/// ShowRewardWin on the next show.
	/// </summary>
	public  void Double () {
		UIManager.Instance.ShowPopup1(WindowName.BuyDouble);
	}
	
	/// <summary>
	/// With energy left, restarts, spends one unit and hides; otherwise opens the energy shop and
	/// stays. The retry is reported either way.
	/// </summary>
	public  void Retry () {
		if(EnergyManager.GetEnergy()>0){
			GameManager.Instance.Restart();
			EnergyManager.CostOneEnergy();
			Hide();
		}else{
			UIManager.Instance.ShowPopup1(WindowName.BuyEnergy);
		}

		if(!PlayerTutorialData.HasFinishedTutorial()){
			FlurryManager.TutorialPass(1006); //tutorial retry
		}
		FlurryManager.GameFinishRetry(GlobalData.SelectedLevel); // game level retry
	}
	
	/// <summary>
	/// Before the tutorial is finished, Next forces level 1 and loads its scene instead of the
	/// level list.
	/// </summary>
	public  void Next () {
		if(GlobalData.SelectedLevel==1){
			FlurryManager.TutorialPass(10010); //tutorial finished
		}
		GameManager.Instance.Resume();
		if(PlayerTutorialData.HasFinishedTutorial()){
			SceneManager.MoveToUI(WindowName.SelectLevelWin);

		}else{
			GlobalData.SelectedLevel = 1;
			SceneManager.MoveToGameScene(GameData.Instance.GetLevelScene(GlobalData.SelectedLevel));
			FlurryManager.TutorialPass(1005); //to tutorial 1
		}
	}

	/// <summary>
	/// Runs Show again, which reapplies a double bought since the last show.
	/// </summary>
	private void Refresh(){
		Show();
	}
	
}
