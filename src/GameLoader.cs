/*
 * Instantiates the manager prefabs from Resources/Manager, skipping BrokenManager at low quality,
 * then destroys itself.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {

	void Awake()
	{
		if (PlayerData.isFirstEnter) PlayerData.isFirstEnter = false;
		LoadGameObj("AudioManager");
        LoadGameObj("ManagerHub");
        LoadGameObj("UI");
        if (QualityManager.CurrentQuality != Quality.Low)
        {
            LoadGameObj("BrokenManager");
        }
		Destroy(gameObject);
	}

	void LoadGameObj(string name)
	{
		Instantiate(Resources.Load(string.Format("Manager/{0}", name)));
	}
}
