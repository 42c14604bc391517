/*
 * Minimap that maps car positions from the world XZ plane onto a UI texture. Two reference points
 * per scene, given in both world and UI coordinates, fix one scale and an origin. Start picks the
 * scene's data and map texture. Every 0.1 seconds UIUpdate creates the markers once, moves each
 * marker to its car's mapped position, and turns the player's marker to match the car's heading.
 */
using UnityEngine;

[System.Serializable]
public class SceneMapData
{
    public Vector2 pointAInWorld;
    public Vector2 pointAInUI;
    public Vector2 pointBInWorld;
    public Vector2 pointBInUI;
}

public class MapShow : MonoBehaviour
{
    private float scale = 1f;
    public SceneMapData[] mapData;
    Vector2 pointA3;
    Vector2 pointA2;
    Vector2 pointB3;
    Vector2 pointB2;

    bool hasInit;

    Transform[] uiCars = new Transform[6];
    GameObject[] carsGameObjects;

    [SerializeField]
    private GameObject AIPrefab;
    [SerializeField]
    private GameObject playerPrefab;

    private string[,] maps = new string[,] { 
        { "1-1", "1-2", "1-3" },
        { "2-1", "2-2", "2-3" },
        { "3-1", "3-2", null },
        { "4-1", null, null },
        { "5-1", null, null },
        { "6-1", null, null }, 
        { "7-1", null, null }, 
        { "8-1", null, null }, 
        { "9-1", null, null } 
    };
    void Start()
    {

        // Both indices are shifted down by one, so loaded scene 1 and path 1 use entry [0, 0] of
        // mapData and maps.
        int sceneID = Application.loadedLevel - 1;
        int pathID = GameData.Instance.GetCurrentPath() - 1;

        pointA3 = mapData[sceneID].pointAInWorld;
        pointA2 = mapData[sceneID].pointAInUI;
        pointB3 = mapData[sceneID].pointBInWorld;
        pointB2 = mapData[sceneID].pointBInUI;

        // The scale is taken along whichever axis the reference points are farther apart on. For
        // example, world A (0, 0), B (100, 20) with UI A (0, 0), B (50, 10) spans 100 on x, so
        // scale = 100 / 50 = 2 world units per UI unit.
        if (Mathf.Abs(pointB3.x - pointA3.x) > Mathf.Abs(pointB3.y - pointA3.y))
        {
            scale = (pointB3.x - pointA3.x) / (pointB2.x - pointA2.x);
        }
        else
        {
            scale = (pointB3.y - pointA3.y) / (pointB2.y - pointA2.y);
        }

        float height = GetComponent<UITexture>().height;
        float width = GetComponent<UITexture>().width;
        // Point A is moved by half the texture size; on a 512 by 512 texture, an A given at (256,
        // 256) becomes (0, 0).
        pointA2.x -= width / 2;
        pointA2.y -= height / 2;

        MyDebug.Assert(maps[sceneID, pathID] != null, "maps[sceneID,pathID] == null");

        Texture mapTexture = Resources.Load("UI/Map/" + maps[sceneID, pathID]) as Texture;
        GetComponent<UITexture>().mainTexture = mapTexture;

        // The first tick runs at once and the rest follow every 0.1 seconds.
        InvokeRepeating("UIUpdate", 0f, 0.1f);
    }

    void InitUICars()
    {
        carsGameObjects = CarsManager.Instance.carsGameObject;

        // Slots 0 to 4 are AI cars and slot 5 is the player, so carsGameObjects needs at least six
        // entries.
        for (int i = 0; i < 5; ++ i)
        {
            // car not ready
            if (!carsGameObjects[i]) continue;

            var newGo = Instantiate(AIPrefab) as GameObject;
            uiCars[i] = newGo.transform;
            uiCars[i].parent = transform;
            uiCars[i].localRotation = Quaternion.identity;
            uiCars[i].localScale = Vector3.one;
        }

        var playerGo = Instantiate(playerPrefab) as GameObject;
        uiCars[5] = playerGo.transform;
        uiCars[5].parent = transform;
        uiCars[5].localScale = Vector3.one;
    }

    void UIUpdate()
    {
        // Markers are built on the first tick only; a car that is missing at that moment never
        // gets a marker.
        if (!hasInit)
        {
            InitUICars();
            hasInit = true;
        }

        for (int i = 0; i < 6; ++i)
        {
            if (uiCars[i])
            {                
                // item gone
                if (carsGameObjects[i] == null)
                {
                    // A missing car clears its marker slot; the remaining cars are still placed.
                    uiCars[i] = null;
                    continue;
                }

                Vector3 pos3 = carsGameObjects[i].transform.position;
                Vector2 pos2 = new Vector2(pos3.x, pos3.z);
                Vector2 uiPos = GetUIPos(pos2);
                
                uiCars[i].localPosition = new Vector3(uiPos.x, uiPos.y, 0);
            }
        }

        if (uiCars[5])
        {
            // The marker angle is 180 minus the car's yaw, so a yaw of 90 gives 90 degrees about
            // Z. A cleared player slot skips this step.
            uiCars[5].localEulerAngles = new Vector3(0f, 0f, 180 - carsGameObjects[5].transform.eulerAngles.y);
        }
    }

    Vector2 GetUIPos(Vector2 pos3)
    {
        // World offsets are divided by the scale: a car 40 units past A at scale 2 lands 20 UI
        // units from A.
        float x = (pos3.x - pointA3.x) / scale;
        float y = (pos3.y - pointA3.y) / scale;
        Vector2 pos2 = pointA2 + new Vector2(x, y); 

        return pos2;
    }
	
}
