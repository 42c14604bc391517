/*
 * Horizontal pager for an NGUI panel. It slides its own transform along x and shifts the panel
 * clip offset the opposite way, so page content scrolls inside a fixed clip area. Drags move it
 * directly and record their speed; on release a fast average steps one page, a slow one aims at
 * the nearest page, and LateUpdate eases toward targetPos. Show must run first, because it creates
 * the speed buffer and caches the transform that every other path reads.
 */
using UnityEngine;

public class PageView : MonoBehaviour {

	/// <summary>
	/// Ring buffer of the last LEN drag speeds, overwritten oldest first and cleared at the start
	/// of each drag.
	/// </summary>
	private class DragSpeed {
		public const int LEN = 10;

		private float[] speeds;
		private int idx;

		public DragSpeed() {
			speeds = new float[LEN];
			idx = 0;
		}

		public void Clear() {
			for(int i=0;i<LEN;i++){
				speeds[i] = 0;
			}
			idx = 0;
		}
		
		public void addSp(float sp) {
			speeds[idx] = sp;
			idx = (idx + 1) % LEN;
		}

		/// <summary>
		/// If the slot at idx is still zero, the buffer is taken as not yet wrapped and only the
		/// first idx samples count: after three samples idx is 3 and the sum is divided by 3. With
		/// no samples it returns 0.
		/// </summary>
		public float avgSp() {
			int cnt = LEN;
			if(speeds[idx] == 0)
				cnt = idx;

			float sum = 0;
			for(int i=0;i<LEN;i++){
				sum += speeds[i];
			}
			if(cnt == 0)
				return 0;

			return sum / cnt;
		}
	}

	public int currentPageIdx = 0;
	public UIPanel panel;
	public PageBottom pageBottom;

	private DragSpeed dragSpeed;
	private bool isDragging;
	private Transform mTransform;
	private float targetPos;
	private int nextPgIdx;

	public int nearestPage;

	//initializations
	public int pages = 3;
	public float interval = 100;
	public float speedThreold = 1.0f;
	public float mvSpeed = 100;
	public bool enableDrag = true;

	public void Show() {
		if(panel == null) {
			panel = GetComponent<UIPanel>();
			MyDebug.Assert(panel != null, "No UIPanel!");
		}

		dragSpeed = new DragSpeed();
		mTransform = transform;  //cache up the transform

		SetPage(currentPageIdx);

		if(QualityManager.CurrentQuality == Quality.Low) {
			enableDrag = false;
		}
	}

	public void Press(bool isPressed) {
		this.isDragging = isPressed;
	}

	public void Drag(Vector2 delta) {
		if(!enableDrag) {
			return;
		}
		// Pixels dragged per second of real time; a positive value means dragging right.
		dragSpeed.addSp(delta.x / RealTime.deltaTime);
		SetPosRelative(delta.x);
	}

	public void DragStart() {
		if(!enableDrag) {
			return;
		}
		dragSpeed.Clear();
		isDragging = true;
	}

	public void DragEnd() {
		if(!enableDrag) {
			return;
		}
		MyDebug.Log("On OnDragEnd!");
		isDragging = false;
		// currentPageIdx is first brought in line with where the drag left the content, so the
		// one-page step below starts from that page.
		RecalcCurrentPos();

		float sp = dragSpeed.avgSp();
		if(Mathf.Abs(sp) > speedThreold) {
			// A rightward (positive) fling goes to the page with the lower index.
			MoveToAdjacentPage(Mathf.Sign(sp) > 0);
		} else {
			MoveToNearestPage();
		}
	}

	public void SetPage(int idx) {
		MyDebug.Assert(idx >= 0 && idx < pages);
		currentPageIdx = idx;

		targetPos = GetTargetPos(currentPageIdx);
		SetPosAbsolute(targetPos);

        if (pageBottom)
        {
            pageBottom.SetPage(idx);
        }
	}

	
	private void SetPosRelative(float dx) {
		//pageView

		Vector3 pos = mTransform.localPosition;
		pos.x += dx;
		mTransform.localPosition = pos;

		//panel
		Vector2 offset = panel.clipOffset;
		// Offsetting the clip by the negated position keeps the visible region in place while the
		// content moves under it.
		offset.x = -pos.x;
		panel.clipOffset = offset;
	}

	private void SetPosAbsolute(float x) {
		SetPosRelative(x - mTransform.localPosition.x);
	}

	/// <summary>
	/// Only targetPos changes; currentPageIdx keeps its value.
	/// </summary>
	private void MoveToNearestPage() {
		int pgIdx = GetNearestPage();
		targetPos = GetTargetPos(pgIdx);
	}

	public void MoveToLeftPage() {
		MoveToAdjacentPage(true);
	}

	public void MoveToRightPage() {
		MoveToAdjacentPage(false);
	}

	private int GetNearestPage() {
		// Adding half an interval before truncating rounds to the nearest page. With interval 100,
		// x = -140 gives 1.9 → 1 and x = -160 gives 2.1 → 2. Clamp catches positions past either
		// end.
		int curPgIdx = (int)((interval / 2 - mTransform.localPosition.x) / interval);
		return Mathf.Clamp(curPgIdx, 0, pages - 1);
	}

	private float GetTargetPos(int pageIdx) {
		return -interval * pageIdx;
	}

	private void RecalcCurrentPos() {
		// Runs only when the drag moved at least one full interval from the target. With target
		// -100 and x -250, off is 150 / 100 = 1, so page 1 becomes page 2.
		if(Mathf.Abs(targetPos - mTransform.localPosition.x) >= interval){
			int off = (int)((targetPos - mTransform.localPosition.x) / interval);
			currentPageIdx += off;
			currentPageIdx = Mathf.Clamp(currentPageIdx, 0, pages - 1);
			targetPos = GetTargetPos(currentPageIdx);
		}
	}

	private void MoveToAdjacentPage(bool toLeft) {
		int nextIdx = currentPageIdx + (toLeft ? -1 : 1);
		// At the first or last page the request is ignored and targetPos stays put.
		if(nextIdx >= pages || nextIdx < 0)
			return;
		targetPos = -interval * nextIdx;
		currentPageIdx = nextIdx;
	}

	private void LateUpdate(){

		Vector3 pos = mTransform.localPosition;
		if(enableDrag) {
			// While dragging, the finger sets the position. Otherwise it moves at mvSpeed units
			// per real second and stops within 0.1 of the target.
			if(!isDragging && Mathf.Abs(pos.x - targetPos) > 0.1f) {
				pos.x = Mathf.MoveTowards( pos.x, targetPos, RealTime.deltaTime * mvSpeed);
				SetPosAbsolute(pos.x);
			}
		} else {
			// With dragging off (set for low quality in Show), position changes snap at once.
			if(Mathf.Abs(pos.x - targetPos) > 0.1f) {
				SetPosAbsolute(targetPos);
			}
		}

        // The bottom indicator follows the nearest page while the content passes over it, not only
        // once a page has settled.
        if (pageBottom!=null&&nearestPage != GetNearestPage())
        {
            nearestPage = GetNearestPage();
            pageBottom.SetPage(nearestPage);
        }
	}
	
}
