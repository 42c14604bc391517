/*
 * Shows a reward popup for up to three items, whose sprite names and counts must be placed in the
 * static arrays before Show runs. Show fills the slots, plays a scale tween found among its
 * children, and plays a drop sound 0.2 seconds later. A click closes whichever popup layer the
 * window sits on; on neither layer, and outside the UI scene, it moves on to the reward window.
 */
using UnityEngine;

public class GetObjectWin : WindowBase
{
 /// <summary>
 /// Entry i pairs with getSpriteNum[i]; Show reads as many pairs as this array has entries, up to
 /// three.
 /// </summary>
 public static string[] getSpriteName;
 public static int[] getSpriteNum;
 public GameObject[] objs;
 public UISprite[] itemIcons;
 public UILabel[] itemNum;
 public override void Hide()
 {
  gameObject.SetActiveRecursively(false);
 }

 public override void Show()
 {
  // An empty list returns before activation, so the window stays hidden and makes no sound.
  if (getSpriteName.Length == 0)
  {
   return;
  }

  gameObject.SetActiveRecursively(true);
  Invoke("PlaySFX", 0.2f);
  switch (getSpriteName.Length)
  {
   // A single item goes in the middle slot, index 1, and the outer slots 0 and 2 are hidden.
   case 1:
    objs[0].SetActiveRecursively(false);
    objs[2].SetActiveRecursively(false);
    itemIcons[1].spriteName = getSpriteName[0];
    itemNum[1].text = "+" + getSpriteNum[0].ToString();
    break;
   // Two items fill slots 0 and 1, and only slot 2 is hidden.
   case 2:
    objs[2].SetActiveRecursively(false);
    itemIcons[0].spriteName = getSpriteName[0];
    itemNum[0].text = "+" + getSpriteNum[0].ToString();
    itemIcons[1].spriteName = getSpriteName[1];
    itemNum[1].text = "+" + getSpriteNum[1].ToString();
    break;
   case 3:
    for(int i = 0;i < 3;i++)
    {
     itemIcons[i].spriteName = getSpriteName[i];
     itemNum[i].text = "+" + getSpriteNum[i].ToString();
    }
    break;
  }

  TweenScale ts = GetComponentInChildren<TweenScale>();
  if(ts)
  {
   ts.ResetToBeginning();
   ts.PlayForward();
  }
 }

 private void PlaySFX()
 {
  AudioManager.Instance.PlayGetDrop();
 }

 public override void OnEscape()
 {
  
 }

 public void OnClick()
 {
  if(gameObject.layer == LayerMask.NameToLayer(LayerName.Popup2Layer))
  {
   UIManager.Instance.ClosePopup2();
  }
  else if(gameObject.layer == LayerMask.NameToLayer(LayerName.Popup1Layer))
  {
   UIManager.Instance.ClosePopup1();
  }
  else if(!SceneManager.isUIScene)
  {
   UIManager.Instance.JumpToNextWin(WindowName.RewardWin);
  }

 }
}
