/*
 * Singleton that drives every UI window: prefabs load lazily from Resources under "UI/" and are
 * cached in an array indexed by WindowName. One full-screen window is current, while up to two
 * popups each render through their own camera and layer. JumpToNextWin closes popup 1, hides the
 * current window, shows the next one and moves the 3D camera to match. On Low quality, closed
 * windows are destroyed and assets unloaded so they reload on next use. The tutorial helpers move
 * a target object onto the tutorial layer and hook a one-shot click that restores it.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
	public static UIManager    Instance   { get; private set;                  }
	/// <summary>
	/// Awake replaces this with 25 empty slots, so any inspector value is dropped and every
	/// WindowName cast to int must be below 25.
	/// </summary>
	public        WindowBase[] windows;  // 缓冲主窗口们
	/// <summary>
	/// Index 0 stays active; 1 and 2 are switched with popup 1 and 2, and 3 with the dialog.
	/// </summary>
	public        Camera[]     cameras;
	
	public WindowName   defalutWin = WindowName.PlayWin;
	/// <summary>
	/// Set only when JumpToNextWin leaves a different window; JumpToPreWin reads it.
	/// </summary>
	private WindowName  preWinName = WindowName.NULL;

	public  WindowBase   currentWin; // 当前就是全屏窗口的游戏, 排除小浮层
	private WindowBase   popup1Win;  // 是最多只能有一个全屏窗口, 同时最多只能有两个窗口处于打开这正常游戏流程的状态
	private WindowBase   popup2Win;  // 这个是由于武器配件窗口, 弹个对话框一样, 武器可配, 一个窗口用来显示车信息, 另外一个弹出来并
	                                 // 且可操作
	private UICameraController _cameraController;
	/// <summary>
	/// Searches the scene again whenever the cached reference is null or destroyed.
	/// </summary>
	private UICameraController cameraController
	{
		get
		{
			if (!_cameraController)
			{
				_cameraController = (UICameraController)FindObjectOfType(typeof(UICameraController));
			}
			return _cameraController;
		}
	}

	void Awake() 
	{
		if (Instance == null)
		{
			Instance        = this;
			windows         = new WindowBase[25];
		}
		else
		{
			Debug.LogError("Too many UIManager!");
			Destroy(gameObject);
		}

		// The duplicate branch above still runs this loop and the LOD line, since neither is
		// inside the if.
		for (int i=1; i<cameras.Length; ++i)
		{
			cameras[i].gameObject.active = false;
		}
			
		// Low gives 101, Medium 201, High 301; any other quality also gives 101.
		Shader.globalMaximumLOD = GetShaderLOD() + 1;
	}
	
	private int GetShaderLOD()
	{
		Quality q = QualityManager.CurrentQuality;
		if (q == Quality.Low)
		{
			return 100;
		}
		else if (q == Quality.Medium)
		{
			return 200;
		}
		else if (q == Quality.High)
		{
			return 300;
		}
		return 100;
	}

	/// <summary>
	/// Static, so it survives scene reloads: only the first Start waits 3 seconds for PlayWin,
	/// later ones call LoadUI.
	/// </summary>
	static bool JustEnter = true;
	// Use this for initialization
	void Start ()
	{
		if (SceneManager.isUIScene)
		{
			AudioManager.Instance.LevelLoaded();
		}
		if (JustEnter)
		{
			// Invoked by string name, so renaming LoadPlay stops this call without a compile
			// error.
			Invoke("LoadPlay",3);
		}
		else
		{
			LoadUI();
		}
	}

	void LoadPlay ()
	{
		JustEnter = false;
		JumpToNextWin(WindowName.PlayWin);
	}

	void LoadUI ()
	{
		if (SceneManager.isUIScene)
		{
			// NULL means no window is opened here.
			if (GlobalData.startWindowName != WindowName.NULL)
			{
				JumpToNextWin(GlobalData.startWindowName);
			}
		}

		// The loaded objects are not kept; this only warms Resources so a later LoadWindow for the
		// same path is quicker.
		PreLoad();
	}

	/// <summary>
	/// 预加载UI资源，用于缩短加载事件
	/// </summary>
	void PreLoad()
	{
		// 低端机不预加载
		if (QualityManager.CurrentQuality == Quality.Low)
		{
			return;
		}
		if (SceneManager.isUIScene)
		{
			// Concatenating an enum uses its name, e.g. "UI/MainWin", which must match the path
			// LoadWindow builds.
			Resources.Load("UI/"+WindowName.MainWin);
			Resources.Load("UI/"+WindowName.SelectLevelWin);

		}
		else
		{
			Resources.Load("UI/"+WindowName.RewardWin);
		}
	}

	// Update is called once per frame
	public void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			YAdsController.Exit();
		}
	}

	public WindowBase ShowWindow(WindowName name) 
	{
		WindowBase win = LoadWindow(name);
		win.Show();
		return win;
	}
	
	public void HideWindow(WindowName name) 
	{
		WindowBase win = GetWindow(name);
		if (!win)
		{
			return;
		}
		win.Hide();
	}
	
	/// <summary>
	/// Returns null with a warning for a window never loaded or destroyed; the tutorial methods
	/// dereference the result directly.
	/// </summary>
	public WindowBase GetWindow(WindowName name) 
	{
		WindowBase win = windows[(int)name];
		
		if (!win)
		{
			Debug.LogWarning("GetWindow is null!");
		}
	
		return win;
	}

	WindowBase LoadWindow(WindowName name) 
	{
		// Unity's == null is also true for a destroyed window, so one destroyed on Low quality is
		// reloaded here; a prefab without WindowBase leaves the slot null and is added again on
		// each call.
		if (windows[(int)name] == null) 
		{
			GameObject prefab    = Resources.Load("UI/"+name) as GameObject;
			GameObject winObject = NGUITools.AddChild(gameObject, prefab);
			windows[(int)name]   = winObject.GetComponent<WindowBase>();
		}
		
		return windows[(int)name];
	}
	
	/// <summary>
	/// The first open turns on camera 1; otherwise the old popup is hidden first, and the new one
	/// is put on Popup1Layer so that camera shows it.
	/// </summary>
	public void ShowPopup1(WindowName next) 
	{
		if (popup1Win == null)
		{
			cameras[1].gameObject.active = true;
		}
		else
		{
			popup1Win.Hide();
		}
		popup1Win = ShowWindow(next);
		NGUITools.SetLayer(popup1Win.gameObject, LayerMask.NameToLayer(LayerName.Popup1Layer));
	}
	
	public void ShowPopup2(WindowName next) 
	{
		if (popup2Win == null)
		{
			cameras[2].gameObject.active = true;
		}
		else
		{
			popup2Win.Hide();
		}
		
		popup2Win = ShowWindow(next);
		NGUITools.SetLayer(popup2Win.gameObject, LayerMask.NameToLayer(LayerName.Popup2Layer));
	}
	
	/// <summary> 关闭1号弹窗 </summary>
	public void ClosePopup1() 
	{
		MyDebug.Assert(popup1Win != null);

		popup1Win.Hide();
		// 隐藏浮层摄像机
		cameras[1].gameObject.active = false;

		// 低端机访问量大的窗口，关闭时卸载
		if (QualityManager.CurrentQuality == Quality.Low)
		{
			// Destroying empties the slot for LoadWindow, so the next open loads the prefab again.
			Destroy(popup1Win.gameObject);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		popup1Win = null;

		if (currentWin)
		{
			// SendMessage by default logs an error if the current window has no Refresh method.
			currentWin.SendMessage("Refresh");
		}
	}
	
	public void ClosePopup2() 
	{
		
		MyDebug.Assert(popup2Win != null);

		popup2Win.Hide();
		cameras[2].gameObject.active = false;

		// 低端机访问量大的窗口，关闭时卸载
		if (QualityManager.CurrentQuality == Quality.Low)
		{
			Destroy(popup2Win.gameObject);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		popup2Win = null;
	}
	
	/// <summary> 由一个全屏窗口跳转到另外一个全屏窗口 </summary>
	public void JumpToNextWin(WindowName next)
	{
		// Only popup 1 is closed on a jump; popup 2 stays as it is.
		if (popup1Win)
		{
			ClosePopup1();
		}

		// Jumping to the window already current skips hiding and just shows it again.
		if (currentWin && currentWin.winName != next)
		{
			if (SceneManager.isUIScene)
			{
				if (UI3dScene.Instance)
				{
					UI3dScene.Instance.OnUIWinChange(currentWin.winName, next);
				}
			}
			preWinName = currentWin.winName;
			currentWin.Hide();
			
			// 低端机访问量大的窗口，关闭时卸载
			if (QualityManager.CurrentQuality == Quality.Low && SceneManager.isUIScene)
			{
				Destroy(currentWin.gameObject);
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
		// Whichever branch ran, the target becomes current and is shown.
		currentWin = ShowWindow(next);
		MyDebug.Log("[UI] jump to " + next);

		// Other window names leave the 3D camera where it is.
		switch (next)
		{
			case WindowName.PlayWin:
			{
				cameraController.SetCamera(UICameraController.PositionType.Play, false);
				break;
			}
				
			case WindowName.MainWin:
			{
				cameraController.SetCamera(UICameraController.PositionType.Main, false);
				break;
			}
				
			case WindowName.SelectLevelWin:
			{
				cameraController.SetCamera(UICameraController.PositionType.Level, false);
				break;
			}

			case WindowName.CarData:
			case WindowName.SelectCharacterWin:
			{
				cameraController.SetCamera(UICameraController.PositionType.ShowCar, false);
				break;
			}
		}
	}
	
	/// <summary>跳转到主窗口之前的一个窗口</summary>
	public void JumpToPreWin()
	{
		// Each jump overwrites preWinName with the window just left, so repeated calls toggle
		// between two windows.
		JumpToNextWin(preWinName);
	}

	public void AddScene()
	{
	}

	#region Play Game
	GameObject dialogPeople;
	
	/// <summary>
	/// 显示对话框
	/// </summary>
	public void ShowDialog()
	{
		if (cameras[3]) cameras[3].gameObject.active = true;
		
		GameObject go = ShowWindow(WindowName.DialogWin).gameObject;
		NGUITools.SetLayer(go, LayerMask.NameToLayer(LayerName.TutorialLayer));
	}
	
	/// <summary>
	/// 显示头像
	/// </summary>
	public void ShowDialogPeople(CharacterName cn)
	{
		// Later calls only reactivate the existing model and ignore cn; ChangeDialogPeople is the
		// way to swap character.
		if (dialogPeople == null)
		{
			Transform t = null;
			UI3dScene.LoadPlayerCharacter(cn, ref dialogPeople, ref t);
			// Same pose as in ChangeDialogPeople; both must change together.
			t.localPosition   = new Vector3(0.617f, -1.8f, -2.518f);
			t.localEulerAngles= new Vector3(0, 180, 0);
			t.localScale      = new Vector3(1.65f, 1.65f, 1.65f);

			// 修改UI图层
			NGUITools.SetLayer(dialogPeople, LayerMask.NameToLayer(LayerName.TutorialLayer));
		}
		else
		{
			dialogPeople.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// 改变头像
	/// </summary>
	public void ChangeDialogPeople(CharacterName cn)
	{
		if (dialogPeople)
		{
			// Destroy takes effect at frame end, and the ref call below overwrites dialogPeople
			// with the new model.
			Destroy(dialogPeople);
		}

		Transform t = null;
		UI3dScene.LoadPlayerCharacter(cn, ref dialogPeople, ref t);
		t.localPosition   = new Vector3(0.617f, -1.8f, -2.518f);
		t.localEulerAngles= new Vector3(0, 180, 0);
		t.localScale      = new Vector3(1.65f, 1.65f, 1.65f);

		// 修改UI图层
		NGUITools.SetLayer(dialogPeople, LayerMask.NameToLayer(LayerName.TutorialLayer));
	}
	
	/// <summary>
	/// 隐藏头像
	/// </summary>
	public void HideDialogPeople()
	{
		// Throws if no dialog character has been loaded yet.
		dialogPeople.SetActiveRecursively(false);
	}

	/// <summary>
	/// 隐藏对话框
	/// </summary>
	public void HideDialog()
	{
		if (cameras[3]) cameras[3].gameObject.active = false;
		HideWindow(WindowName.DialogWin);
	}
	
	/// <summary>
	/// 观察自己汽车
	/// </summary>
	public void TutorialShowCar()
	{
		// Found by object name; a missing "car" object makes the next lines throw.
		GameObject go = GameObject.Find("car");
		SetObjectTutorialLayer(go);
		UIEventListener.Get(go).onClick += TutorialOnClick;
	}
	
	public void TutorialShowCarUpdate()
	{
		// Reaches the info object of the MaxSpeed row in the CarData window, so that window must
		// be loaded.
		GameObject go = GetWindow(WindowName.CarData).GetComponent<CarData>().items[(int)CarUpadeteType.MaxSpeed].GetComponent<CarUpateItem>().info;
		SetObjectTutorialLayer(go);
		UIEventListener.Get(go).onClick += TutorialOnClick;
	}
	
	/// <summary>
	/// 让水面下降
	/// </summary>
	public void TutorialAddDrop()
	{
		// Started by name, so it can be stopped by the same string.
		StartCoroutine("AddDrop");
	}

	IEnumerator AddDrop ()
	{
		// The window is fetched before the waits; afterwards the full state is set, then the
		// dialog reopens half a second later.
		var carUpdate = GetWindow(WindowName.CarUpdate).GetComponent<CarUpdate>();
		yield return new WaitForSeconds(1);
		carUpdate.SetFull();
		yield return new WaitForSeconds(0.5f);
		ShowDialog();
	}
		
	void TutorialOnClick(GameObject go)
	{
		// Restores the parent's layer, assuming the object had the same layer before, and
		// unsubscribes so it fires once.
		SetBackObjectLayer(go, go.transform.parent.gameObject.layer);
		UIEventListener.Get(go).onClick -= TutorialOnClick;
	}
	
	void SetObjectTutorialLayer(GameObject go)
	{
		// Paired with SetBackObjectLayer, which removes this UIPanel and sets the layer it is
		// given.
		go.AddComponent<UIPanel>();
		go.layer = LayerMask.NameToLayer(LayerName.TutorialLayer); //set the clicked object layer
		//each time you set something in the inspector of the gameobjects you must deactivaite and activate it, to make effect in the game. so:
		go.SetActiveRecursively(false);
		go.SetActiveRecursively(true);
	}
	
	//set back the layer of the clicked object
	void SetBackObjectLayer(GameObject go, int oldLayer)
	{
		Destroy(go.GetComponent<UIPanel>());
		go.layer = oldLayer; //set back the old layer of the object
		
		//each time you set something in the inspector of the gameobjects you must deactivaite and activate it, to make effect in the game. so:
		go.SetActiveRecursively(false);
		go.SetActiveRecursively(true);
	}
	
	/// <summary>氮气出现任务教学</summary>
	public void TutorialShowBrake()
	{
		GameUIWin win = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		win.ShowArrow();
		SetObjectTutorialLayer(win.RightBrake);
		UIEventListener.Get(win.RightBrake).onClick += TutorialBrakeOnClick;
	}
	
	void TutorialBrakeOnClick(GameObject go)
	{
		var win = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		win.HideArrow();
		// The brake goes back to the GameUI window's own layer.
		SetBackObjectLayer(win.RightBrake, win.gameObject.layer);
		UIEventListener.Get(win.RightBrake).onClick -= TutorialBrakeOnClick;
		ShowDialog(); // 继续对话
	}
	
	/// <summary> 升级任务提示 </summary>
	public void TutorialShowLevelUp()
	{
		GameObject go = GameObject.Find("LevelUp");
		SetObjectTutorialLayer(go);
		UIEventListener.Get(go).onClick += TutorialOnClickLevelUp;
	}
	
	/// <summary> 升级任务提示 </summary>
	void TutorialOnClickLevelUp(GameObject go)
	{
		SetBackObjectLayer(go, go.transform.parent.gameObject.layer);
		UIEventListener.Get(go).onClick -= TutorialOnClickLevelUp;
		ShowDialog(); // 继续对话
	}
	
	public void TutorialShowStartProp()
	{
		GameUIWin win = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		win.ShowStartProps();
		SetObjectTutorialLayer(win.startProps.gameObject);

		// Every prop gets the handler; a click on any one removes it from all of them.
		foreach (var p in win.startProps.props)
		{
			UIEventListener.Get(p.gameObject).onClick += TutorialStartPropClick;
		}
	}

	void TutorialStartPropClick(GameObject go)
	{
		var win = GetWindow(WindowName.GameUI).GetComponent<GameUIWin>();
		SetBackObjectLayer(win.startProps.gameObject, win.gameObject.layer);

		foreach (var p in win.startProps.props)
		{
			UIEventListener.Get(p.gameObject).onClick -= TutorialStartPropClick;
		}
		win.HideStartProps();
		ShowDialog(); // 继续对话
	}

	#endregion
	
	public void AdClose(string type)
	{
		// The cast relies on the window named PlayWin being a PlayWin.
		if (Instance.currentWin && Instance.currentWin.winName == WindowName.PlayWin && ((PlayWin)Instance.currentWin).isFirst)
		{
			FlurryManager.TutorialPass(TutorialStep.TutorialPassAd);
		}
	}
}
