/*
 * Runs scene changes as a fade-and-load sequence. A RequestLoadLevel overload stores the target
 * scene, camera settings and tips choice, then fades the screen out. After that, a small state
 * machine stepped from Update either shows tips while loading or loads directly. The loaded scene
 * then calls RequestActiveLevel, which closes the tips or fades back in and applies the stored
 * camera and multi-touch settings. The menu overloads all load HomeExtra with tips on and BGM
 * kept, leaving the chosen menus in properties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SceneLoader : MonoBehaviour
{
	public const string HOME_SCENE = "Home";

	public Camera cameraGUI;
	CameraClearFlags cameraClearFlags;
	float cameraDepth;
	bool tipsEnabled;
    bool multiTouchEnabled;
	int tipsType;
	/// <summary>
	/// RequestLoadLevel pushes onto this stack and the Load state pops from it, so a non-empty
	/// stack means a load has been requested but not yet started.
	/// </summary>
	Stack<string> sceneList = new Stack<string>();

	static SceneLoader instance = null;
	public static SceneLoader Instance
	{
		get { return instance; }
	}

	TinyFsmController fsm;

	public bool IsBusy
	{
		get { return Application.isLoadingLevel; }
	}

	/// <summary>
	/// Always yields at least one frame, then keeps yielding until Unity reports that no level is
	/// loading.
	/// </summary>
	public IEnumerator WaitForReady()
	{
		do
		{
			yield return null;
		} while (Application.isLoadingLevel);
	}

	public bool RequestAccepted
	{
		get { return sceneList.Count > 0; }
	}

	public HomeMenuController.MenuType RequestInitialMenu { get; set; }
	public HomeMenuController.MenuType RequestExtraMenu { get; private set; }
	public HomeMenuController.MenuType RequestExtraInitialMenu { get; private set; }

	void Awake()
	{
		instance = this;
		fsm = new TinyFsmController(this);
		fsm.Add(State.FadeIn, () => { return new FadeIn(); });
		fsm.Add(State.Load, () => { return new Load(); });
		fsm.Add(State.TipsOpen, () => { return new TipsOpen(); });
		fsm.Add(State.TipsClose, () => { return new TipsClose(); });
		// Idle has no state object, so while idle fsm.Update does nothing until the next request.
		fsm.Add(State.Idle, () => { return null; });
		fsm.SetActivity(State.Idle);

		RequestInitialMenu = HomeMenuController.MenuType.Home;
        multiTouchEnabled = false;
	}

	void Start()
	{
	}

	void Update()
	{
		fsm.Update();
	}

	/// <summary>
	/// Tipsオン　シーンロード
	/// </summary>
	/// <param name="scene"></param>
	public void RequestLoadLevel(string scene, bool tips, int type)
	{
		RequestLoadLevel(scene, tips, type, false);
	}

	/// <summary>
	/// Tipsオン　シーンロード
	/// </summary>
	/// <param name="scene"></param>
	public void RequestLoadLevel(string scene, bool tips, int type , bool continueBgm)
	{
		sceneList.Push(scene);
		tipsEnabled = tips;
		tipsType = type;

		// These two scenes get a camera that does not clear, depth 2 and multi-touch on. Every
		// other scene gets skybox clearing, depth -1 and multi-touch off. The values are only
		// stored here and applied later.
		if (scene.Equals("MissionMain") || scene.Equals("StaffCredit"))
		{
			cameraClearFlags = CameraClearFlags.Nothing;
			cameraDepth = 2f;
            multiTouchEnabled = true;
		}
		else
		{
			cameraClearFlags = CameraClearFlags.Skybox;
			cameraDepth = -1f;
            multiTouchEnabled = false;
		}
		
		if (!continueBgm)
		{
			SoundUtility.StopBgm();
		}
		
		// The state change waits for the fade-out to finish, so the old scene is hidden before
		// tips appear or loading starts.
		FadeManager.Instance.FadeOutWithCallback(() => {
			if (tipsEnabled)
			{
				fsm.SetActivity(State.TipsOpen);
			}
			else
			{
				fsm.SetActivity(State.Load);
			}
		});
	}

	/// <summary>
	/// With tips, the screen fades out again before TipsClose hides the tips and applies the
	/// camera. Without tips, the camera is applied now and FadeIn waits for loading to end.
	/// </summary>
	public void RequestActiveLevel()
	{
		if (tipsEnabled)
		{
			FadeManager.Instance.FadeOutWithCallback(()=> {
				fsm.SetActivity(State.TipsClose);
			});
		}
		else
		{
			SetupCamera();
			fsm.SetActivity(State.FadeIn);
		}
        Input.multiTouchEnabled = multiTouchEnabled;
	}

	void SetupCamera()
	{
		cameraGUI.clearFlags = cameraClearFlags;
		cameraGUI.depth = cameraDepth;
	}

	public void RequestLoadLevelAdditive(string scene, Type type)
	{
		// Skips the load when an object of the given type already exists, so repeated calls don't
		// add duplicate copies.
		UnityEngine.Object c = FindObjectOfType(type);
		if (c != null)
		{
			return;
		}
		Application.LoadLevelAdditive(scene);
	}

	static class State
	{
		public const int FadeIn = 0;
		public const int Load = 1;
		public const int TipsOpen = 2;
		public const int TipsClose = 3;
		public const int Idle = 4;
	}

	public class ResponseMessage
	{
		public string SceneName { get; set; }
	}

	public class ResponseParameter
	{
		public ResponseCallback Callback { get; set; }
	}

	public delegate void ResponseCallback(ResponseMessage message);

	class FadeIn : TinyFsmState
	{
		public override void Enter()
		{
		}

		public override void Update(float deltaTime)
		{
			if (!Application.isLoadingLevel)
			{
				FadeManager.Instance.FadeIn();
				SetActivity(State.Idle);
			}
		}

		public override void Leave()
		{
		}
	}

	class Load : TinyFsmState
	{
		public override void Enter()
		{
            SceneLoader loader = (this.Context as SceneLoader);
			// Popping clears the request, so RequestAccepted becomes false once the load starts.
			var name = loader.sceneList.Count > 0 ? loader.sceneList.Pop() : null;
			if (name != null)
			{
				Application.LoadLevelAsync(name);
			}
		}

		public override void Update(float deltaTime)
		{
		}

		public override void Leave()
		{
		}
	}

	class TipsOpen : TinyFsmState
	{
		class Param
		{
			public bool reqFadeIn;
			public bool doneFadeIn;
		}

		/// <summary>
		/// reqFadeIn keeps the fade-in from being requested twice, and the fade callback sets
		/// doneFadeIn. Enter clears both.
		/// </summary>
		Param param = new Param();

		public override void Enter()
		{
			SceneLoader loader = (this.Context as SceneLoader);
			Tips.Instance.Open(loader.tipsType);
			param.reqFadeIn = false;
			param.doneFadeIn = false;
		}

		public override void Update(float deltaTime)
		{
			if (!param.reqFadeIn)
			{
				FadeManager.Instance.FadeInWithCallback(() => {
					param.doneFadeIn = true;
				});
				param.reqFadeIn = true;
			}
			if (param.doneFadeIn)
			{
				SetActivity(State.Load);
			}
		}

		public override void Leave()
		{
		}
	}

	class TipsClose : TinyFsmState
	{
		public override void Enter()
		{
			Tips.Instance.Close();
		}

		public override void Update(float deltaTime)
		{
			SceneLoader loader = (this.Context as SceneLoader);
			loader.SetupCamera();
			SetActivity(State.Idle);
		}

		public override void Leave()
		{
		}

	}

	public void RequestLoadLevel(HomeMenuController.MenuType menu)
	{
		// Menus use tips type 2, except the four listed below, which use type 6. For example,
		// Friend loads HomeExtra with tips type 6.
		int tipsType = 2;

		switch (menu)
		{
			case HomeMenuController.MenuType.HelpTips:
			case HomeMenuController.MenuType.SNSConnect:
			case HomeMenuController.MenuType.DataMigration:
			case HomeMenuController.MenuType.Friend:
				tipsType = 6;
				break;
		}
		
		RequestLoadLevel(menu, menu, tipsType);
	}

	public void RequestLoadLevel(HomeMenuController.MenuType menu, HomeMenuController.MenuType initialMenu)
	{
		int tipsType = 2;
		
		switch (menu)
		{
		case HomeMenuController.MenuType.HelpTips:
		case HomeMenuController.MenuType.SNSConnect:
		case HomeMenuController.MenuType.DataMigration:
		case HomeMenuController.MenuType.Friend:
			tipsType = 6;
			break;
		}
		
		RequestLoadLevel(menu, initialMenu, tipsType);
	}

	public void RequestLoadLevel(HomeMenuController.MenuType menu, int tipsType)
	{
		RequestLoadLevel(menu, menu, tipsType);
	}

	public void RequestLoadLevel(HomeMenuController.MenuType menu, HomeMenuController.MenuType initialMenu, int tipsType)
	{
		RequestExtraMenu = menu;
		RequestExtraInitialMenu = initialMenu;
		RequestLoadLevel("HomeExtra", true, tipsType, true);
	}

	/// <summary>
	/// These wrappers call Unity directly and bypass the fade, tips and state machine.
	/// </summary>
	public void LoadLevel(string scene)
	{
		Application.LoadLevel(scene);
	}

	public void LoadLevelAsync(string scene)
	{
		Application.LoadLevelAsync( scene );
	}

	public void LoadLevelAdditive(string scene)
	{
		Application.LoadLevelAdditive(scene);
	}

	public void LoadLevelAdditiveAsync(string scene)
	{
		Application.LoadLevelAdditiveAsync(scene);
	}
}
