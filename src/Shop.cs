/*
 * Shop window paging between coin, gem and prop pages. The pages are loaded from Resources on the
 * first show and laid side by side; GlobalData.ShopPageIdx, -1 meaning none, picks the page to
 * open.
 */
using UnityEngine;

public class Shop: WindowBase {
	/// <summary>
	/// Each index is both the slot in pages and the page's position in intervals.
	/// </summary>
	public const int CoinIndex = 0;
	public const int JewIndex = 1;
	public const int PropIndex =2;

	[SerializeField]
	private PageView pageView;
	public GameObject[] pages;
	public PageBottom pageBottom;
	public GameObject bg;
	
	
	public override void Hide (){
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}
	
	
	public override void Show (){
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
		
		pageBottom.Show();
		// On first load the index is set before pageView.Show; later shows switch with SetPage.
		if(pages ==null||pages.Length==0){
			LoadPages();
			if(GlobalData.ShopPageIdx!=-1){
				pageView.currentPageIdx = GlobalData.ShopPageIdx;
			}
		}else{
			if(GlobalData.ShopPageIdx!=-1){
				pageView.SetPage(GlobalData.ShopPageIdx);
			}
		}
		pageView.Show();
		
		// The background is hidden in the UI scene.
		if(SceneManager.isUIScene){
			bg.active =false;
		}
	}
	
	public void ShowCoin(){
		pageView.SetPage(CoinIndex);
	}
	
	public void ShowGem(){
		pageView.SetPage(JewIndex);
	}
	
	public void ShowItem(){
		pageView.SetPage(PropIndex);
	}
	
	public override void OnEscape ()
	{
		Back ();
	}
	
	private void LoadPages(){
		pages=new GameObject[3];
		GameObject coinPagePrefab = Resources.Load("UI/CoinPage") as GameObject;
		pages[CoinIndex] =NGUITools.AddChild(pageView.gameObject,coinPagePrefab);
		GameObject jewPagePrefab = Resources.Load("UI/JewPage") as GameObject;
		pages[JewIndex] =NGUITools.AddChild(pageView.gameObject,jewPagePrefab);
		TransformHelp.SetLocalPositionX(pages[JewIndex].transform,pageView.interval);
		GameObject propPagePrefab = Resources.Load("UI/PropPage") as GameObject;
		pages[PropIndex] =NGUITools.AddChild(pageView.gameObject,propPagePrefab);
		TransformHelp.SetLocalPositionX(pages[PropIndex].transform,pageView.interval*2);
	}
	
	/// <summary>
	/// Returns to whichever window opened the shop.
	/// </summary>
	public void Back () {
		UIManager.Instance.JumpToPreWin();
	}

}
