/*
 * Spins the sale gift and renders it only while the play window is current. It hides itself for
 * good once the sale is bought or 48 hours have passed since the time stored under EnterTick,
 * marking the sale as bought when time runs out.
 */
using UnityEngine;
using System;

public class RotationGift :MonoBehaviour {

    private Transform mTransform;
    private new Renderer renderer;

    private GameObject child;
    
	private void Awake () {
		mTransform=transform;
		renderer =GetComponent<Renderer>();
	}

    private void  Start (){
	    if(PlayerData.HasBuySale){
			Hide();
			return;
		}
		// EnterTick must hold a string DateTime.Parse accepts; the sale ends 48 hours after it.
		DateTime endTick = DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours( 48);
	    if(endTick < DateTime.Now){
			PlayerData.HasBuySale=true;
			Hide();
			return;
		}
	    
		if(QualityManager.CurrentQuality!=Quality.Low){
			UnityEngine.Object prefab = Resources.Load("Props/SaleBoxParticle");
			child =Instantiate(prefab) as GameObject;
			
			// The gift becomes a child of the particle object, so Hide's root lookup then reaches
			// that object and deactivates both.
			mTransform.parent = child.transform;
		}
    }
    
	private void  Update (){
		mTransform.Rotate(0,-100*Time.deltaTime,0);
		
		if(PlayerData.HasBuySale){
			Hide();
		}
			
		// Checks currentWin for null before reading winName, since no window may be current.
		if(UIManager.Instance.currentWin &&UIManager.Instance.currentWin.winName == WindowName.PlayWin){
			renderer.enabled = true;
		}else{
			renderer.enabled = false;
		}
		
	}
	
	private void Hide(){
		if(mTransform.root){
			mTransform.root.gameObject.SetActiveRecursively(false);
		}else{
			mTransform.gameObject.SetActiveRecursively(false);
		}
	}

}
