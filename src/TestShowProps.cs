/*
 * Each frame, finds the user car's PropsController once that car exists, then sets the GUI texture
 * to ts indexed by the current prop whenever the prop changes.
 */
using UnityEngine;

public class TestShowProps : MonoBehaviour {
	
	public PropsController props;
	int shownProp;
	public Texture[] ts;
	// Update is called once per frame
	void Update () {
		if(props == null){
			GameObject go = CarsManager.Instance.GetUserCar();
			if(go == null)
				return ;
			props = go.GetComponent<PropsController>();
		}
		if((int)props.currentProp != shownProp){
			shownProp = (int)props.currentProp;
			guiTexture.texture = ts[shownProp];
		}
	}
}
