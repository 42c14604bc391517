/*
 * Keeps small pools of pre-made break-effect objects for three kinds of object and hands them out
 * on request. Awake instantiates each pool from its prefab and deactivates the objects. Each Load
 * method activates the next pooled object in round-robin order and returns it.
 */
using UnityEngine;

public class BrokenManager : MonoBehaviour {

    public static BrokenManager Instance { get; private set; }

    public GameObject cocoBrokenPrefab;
    public GameObject boxBrokenPrefab;
    public GameObject giftBrokenPrefab;

    /// <summary>
    /// Ring buffers that each hold one object, so every Load call returns that same instance again,
    /// reactivated.
    /// </summary>
    GameObject[] cocoBrokens;
    GameObject[] boxBrokens;
    GameObject[] giftBrokens;
    /// <summary>
    /// Next slot to hand out. The modulo in the Load methods wraps it back to 0 at the end of the
    /// array.
    /// </summary>
    int cocoIdx = 0;
    int boxIdx = 0;
    int giftIdx = 0;

    void Awake ()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Too many BrokenManager!");
            Destroy(gameObject);
        }

        // The prefab fields must be assigned before Awake runs, because the pools are built here.
        cocoBrokens = new GameObject[1];
        for (int i = 0; i < cocoBrokens.Length; i++)
        {
            cocoBrokens[i] = Instantiate(cocoBrokenPrefab) as GameObject;
            cocoBrokens[i].SetActiveRecursively(false);
        }
        boxBrokens = new GameObject[1];
        for (int i = 0; i < boxBrokens.Length; i++)
        {
            boxBrokens[i] = Instantiate(boxBrokenPrefab) as GameObject;
            boxBrokens[i].SetActiveRecursively(false);
        }
        giftBrokens = new GameObject[1];
        for (int i = 0; i < giftBrokens.Length; i++)
        {
            giftBrokens[i] = Instantiate(giftBrokenPrefab) as GameObject;
            giftBrokens[i].SetActiveRecursively(false);
        }

    }
    
    public GameObject LoadCocoBroken()
    {
        GameObject coco = cocoBrokens[cocoIdx];
        cocoIdx++;
        cocoIdx %= cocoBrokens.Length;
        coco.SetActiveRecursively(true);
        return coco;
    }

    public GameObject LoadBoxBroken()
    {
        GameObject box = boxBrokens[boxIdx];
        boxIdx++;
        boxIdx %= boxBrokens.Length;
        box.SetActiveRecursively(true);
        return box;
    }

    public GameObject LoadGiftBroken()
    {
        GameObject gift = giftBrokens[giftIdx];
        giftIdx++;
        giftIdx %= giftBrokens.Length;
        gift.SetActiveRecursively(true);
        return gift;
    }

}
