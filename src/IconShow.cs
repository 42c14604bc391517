/*
 * Switches its sprite between two names: strs[0] when SetIcon gets true, strs[1] when it gets
 * false.
 */
using UnityEngine;

public class IconShow : MonoBehaviour
{

    public string[] strs;
    private UISprite Icon;
    private int curentIconIdx;

    void Awake()
    {
        Icon = GetComponent<UISprite>();
    }

    public  void SetIcon(bool b)
    {
        int iconIdx = (b) ? 0 : 1;
        Icon.spriteName = strs[iconIdx];
        
    }
}
