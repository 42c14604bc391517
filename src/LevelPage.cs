/*
 * Builds one page of up to six level buttons from levelPrefab, laid out as two rows of three, for
 * the levels starting at pageIdx * 6, then shows them. Show can be called again to refresh every
 * button that was built.
 */
using UnityEngine;

public class LevelPage : MonoBehaviour
{
    public GameObject levelPrefab;
    private int pageIdx;

    private readonly Vector3[] levelPositionArray= 
    {
        new Vector3(-190, 80,0),
        new Vector3(0, 80,0),
        new Vector3(190, 80,0),
        new Vector3(-190, -80,0),
        new Vector3(0, -80,0),
        new Vector3(190, -80,0),
    };

    LevelInfo[] levels = new LevelInfo[6];

    public void Init( int idx ) {
        pageIdx = idx;
        // Page 2 covers levels 12 to 17. Slots past the last level stay null and are skipped by
        // Show.
        int lv = pageIdx * 6;
        for (int i = 0; i < 6; i++)
        {
            // Stops at GetLevelNum, the first index past the last level.
            if (lv + i >= GameData.Instance.GetLevelNum())
            {
                break;
            }
            GameObject level = NGUITools.AddChild(gameObject, levelPrefab);
            level.transform.localPosition = levelPositionArray[i];
            levels[i] = level.GetComponent<LevelInfo>();
            levels[i].Init(lv + i);
        }
        Show();
    }

    public void Show()
    {
        for (int i = 0; i < 6; i++)
        {
            if (levels[i] != null)
            {
                levels[i].Show();
            }
        }
    }
}
