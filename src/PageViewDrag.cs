/*
 * Passes NGUI press and drag events on to a PageView, but only while this component is active. The
 * PageView comes from the inspector, or else from the nearest parent found at Start.
 */
using UnityEngine;

public class PageViewDrag : MonoBehaviour {
	
	//inspector setting
	public PageView pageView;


	// Use this for initialization
	void Start () {
		FindPageView();
	}

	private void FindPageView(){
		if(pageView != null)
			return;

		pageView = NGUITools.FindInParents<PageView>(transform);
	}

	void OnPress(bool isPressed) {
		if (pageView && NGUITools.GetActive(this)) pageView.Press(isPressed);
	}
	
	void OnDrag(Vector2 delta)
	{
		if (pageView && NGUITools.GetActive(this)) pageView.Drag(delta);
	}

	public void OnDragStart() {
		if (pageView && NGUITools.GetActive(this)) pageView.DragStart();
	}

	public void OnDragEnd() {
		if(pageView && NGUITools.GetActive(this)) pageView.DragEnd();
	}
}
