/*
 * Level-select window laid out as horizontal pages of six levels each. Show sizes the page count,
 * builds the pages on first use or refreshes them afterwards, then opens the view at the page
 * holding the next level to play. LateUpdate hides the arrows at either end.
 */
using UnityEngine;

public class SelectLevelWin: WindowBase {
	
	public PageBottom pageBottom;
	public GameObject leftBtGo;
	public GameObject rightBtGo;
	
	/// <summary>
	/// Reset to 0 each time pages are counted.
	/// </summary>
	int currentPageIdx = 0;
	int pagesNumber=0;
	
	[SerializeField]
	private PageView pageView;
	[SerializeField]
	private GameObject pagePrefab;
	
	LevelPage[] pages;
	
	public override void Hide (){
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// InitPages must run first because the page count feeds pageView and ShowLevel.
	/// </summary>
	public override void Show (){
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
		InitPages ();
		pageBottom.Show();
		pageView.pages =pagesNumber;
		ShowLevel();
		// Opens on the page of the next level, e.g. NextLevelIdx 13 opens page 2.
		pageView.currentPageIdx=PlayerData.NextLevelIdx/ 6;
		pageView.Show();
		showFeatureView ();
	}

	public void showFeatureView(){
	}
	
	public void hideFeatureView(){
	}
	
	public override void OnEscape ()
	{
		Back ();
	}
	
	public void  Back (){
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
		hideFeatureView();
	}
	
	/// <summary>
	/// Loads the scene at build index 3.
	/// </summary>
	public void  JumpToGame (){
       MyDebug.Log("JumpToGame");		
	   Application.LoadLevel(3);
	}
	
	private void InitPages(){
		// Rounds up: 20 levels gives (20+5)/6 = 4 pages.
		pagesNumber=(GameData.Instance.GetLevelNum() +5)/6;
		currentPageIdx=0;
	}

	private void SetDot(){
		pageBottom.SetPage(currentPageIdx);
	}
	
	private void ShowLevel(){
		// Pages are instantiated on the first show only; later shows refresh the existing ones.
		if(pages==null){
			pages = new LevelPage[pagesNumber];
			for(int i=0;i< pagesNumber;i++){
				pages[i]=LoadPage(i);
			}
		}else{
			for(int i=0;i< pagesNumber;i++){
				pages[i].Show();
			}
		}
	}
	
	public  LevelPage LoadPage (int pageIdx) {
		GameObject go = NGUITools.AddChild(pageView.gameObject, pagePrefab);
		LevelPage page =go.GetComponent<LevelPage>();
		page.Init(pageIdx);
		
		// Page n sits n intervals to the right inside the page view.
		TransformHelp.SetLocalPositionX(go.transform,pageView.interval*(pageIdx));
		return page;
	}

	public void  Left (){
		pageView.MoveToLeftPage();
	}
	
	public void  Right (){
		pageView.MoveToRightPage();
	}

	/// <summary>
	/// Arrows are toggled only when their state must change, based on the page nearest the center.
	/// </summary>
	public void LateUpdate () {
		if(pageView.nearestPage == 0 && leftBtGo.active){
			leftBtGo.SetActiveRecursively(false);
		}
		
		if(pageView.nearestPage > 0 && !leftBtGo.active){
			leftBtGo.SetActiveRecursively(true);
		}
		
		if(pageView.nearestPage == pageView.pages-1 && rightBtGo.active){
			rightBtGo.SetActiveRecursively(false);
		}
		
		if(pageView.nearestPage < pageView.pages-1 && !rightBtGo.active){
			rightBtGo.SetActiveRecursively(true);
		}
	}
}
