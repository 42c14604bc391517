/*
 * Spawns one coin prefab from Resources at each configured position in Awake, parented under this
 * object. rotation needs an entry for every index of pos.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {

    public Vector3[] pos;
    public Quaternion[] rotation;
	// Use this for initialization
	void Awake () {
        UnityEngine.Object coinObj = Resources.Load("Props/Coin");
        MyDebug.Assert(coinObj);
        Transform myTrans = transform;
        for (int i = 0; i < pos.Length; i++)
        {
            GameObject go = Instantiate(coinObj) as GameObject;
            Transform trans = go.transform;
            trans.parent = myTrans;
            trans.position = pos[i];
            trans.rotation = rotation[i];
        }
	}
}
