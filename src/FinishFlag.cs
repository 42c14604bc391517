using UnityEngine;

public class FinishFlag : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only level 0 keeps the flag, and only Start checks this.
		if (GlobalData.SelectedLevel != 0)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
