/*
 * Page indicator. Show builds totalDot dots in a row centred on x = 0 at height dotHeight, spaced
 * interval apart and stored left to right. SetPage moves the selectDot marker onto a page's dot.
 * Show must run before SetPage, which indexes the dots array.
 */
using UnityEngine;

public class PageBottom : MonoBehaviour
{
    public float interval = 35f;
    public float dotHeight = -165f;
    private Transform[] dots;
    public Transform selectDot;
    public GameObject dot;
    public int totalDot;
    public int currentPage;
    Transform mTranform;

    public void Show()
    {
        MyDebug.Log("Show");
        mTranform = transform;
        dots = new Transform[totalDot];
        // With an even count, no dot sits at 0: four dots with interval 35 land at x = -52.5,
        // -17.5, 17.5 and 52.5.
        if (totalDot % 2 == 0)
        {
            int middle = totalDot / 2;
            for (int i = 0; i < middle; ++i)
            {
                // This branch parents the instances by hand and resets their scale to one.
                GameObject go = Instantiate(dot) as GameObject;
                GameObject go1 = Instantiate(dot) as GameObject;

                dots[middle + i] = go.transform;
                dots[middle - 1 - i] = go1.transform;
                
                dots[middle + i].parent = mTranform;
                dots[middle - 1 - i].parent = mTranform;
                
                dots[middle + i].localPosition = new Vector3(interval / 2f + i * interval, dotHeight, 0);
                dots[middle - 1 - i].localPosition = new Vector3(-interval / 2f - i * interval, dotHeight, 0);
                
                dots[middle + i].localScale = Vector3.one;
                dots[middle - 1 - i].localScale = Vector3.one;
            }
        }
        else
        {
            // With an odd count, the middle dot sits at 0: five dots with interval 35 land at -70,
            // -35, 0, 35 and 70.
            GameObject go = NGUITools.AddChild(gameObject, dot);
            int middle = totalDot / 2;
            dots[middle] = go.transform;
            go.transform.localPosition = new Vector3(0, dotHeight, 0);
            for (int i = 0; i < middle; i++)
            {
                GameObject go1 = NGUITools.AddChild(gameObject, dot);
                GameObject go2 = NGUITools.AddChild(gameObject, dot);
                dots[middle + 1 + i] = go1.transform;
                dots[middle - 1 - i] = go2.transform;
                dots[middle + 1 + i].localPosition = new Vector3((i + 1) * interval, dotHeight, 0);
                dots[middle - 1 - i].localPosition = new Vector3(-(i + 1) * interval, dotHeight, 0);
                dots[middle + 1 + i].localScale = Vector3.one;
                dots[middle - 1 - i].localScale = Vector3.one;
            }
        }
    }

    public void SetPage(int pageIdx)
    {
        // A call with the index already stored in currentPage, including its starting value,
        // leaves selectDot where it is.
        if (currentPage == pageIdx)
        { 
            return;
        }
        MyDebug.Assert(pageIdx >= 0 && pageIdx < dots.Length);
        currentPage = pageIdx;
        // Local positions are copied, so the marker lines up with the dot when both share the same
        // parent.
        selectDot.localPosition = dots[pageIdx].localPosition;
    }
}
