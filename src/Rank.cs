/*
 * Hides the rank sprite and each label by disabling the widgets, while their GameObjects stay
 * active.
 */
using UnityEngine;
public class Rank : MonoBehaviour
{
	public UISprite ranker;
	public UILabel[] lables;
	
	public void Hide()
	{
		ranker.enabled = false;
		
		foreach (UILabel lable in lables)
		{
			lable.enabled = false;
		}
	}
}
