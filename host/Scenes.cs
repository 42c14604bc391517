// The host's scene builders: scenes are not written, so each builder creates the objects that
// scene's scripts need.
using UnityEngine;

public static class Scenes
{
	public static void Build(int level)
	{
		if (level == 0)
		{
			BuildMenu();
		}
		else if (level == Settings.Scene(SceneManager.LoadingLevel))
		{
			new GameObject("Loading").AddComponent<Loading>();
		}
	}

	/// <summary>A camera with UICameraController, the 3D scene and the loader of the managers.</summary>
	static void BuildMenu()
	{
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<UICameraController>();
		new GameObject("UI3dScene").AddComponent<UI3dScene>();
		new GameObject("GameLoader").AddComponent<GameLoader>();
	}
}
