using UnityEngine;

public class BillManager : MonoBehaviour 
{
    private static BillManager instance;
    private void Awake()
    {
        // The first instance is kept across scene loads, and any later copy destroys its whole
        // GameObject, so only one manager remains.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            MyDebug.Log("there is a bill manager!");
            Destroy(gameObject);
        }
    }
    private void OnApplicationQuit()
    {
        instance = null;
        MyDebug.Log("unity call end billing");
    }

    /// <summary>
    /// Only logs the message it receives; no purchase state is changed.
    /// </summary>
    public void OnPurchaseSuccess(string msg)
    {
        MyDebug.Log("back to unity: purchase success!  " + msg);
    }
}
