/*
 * Base class for menu screens. On Start it hooks the bring-in and dismiss transitions of the first
 * UIPanel among its children, turns their start and end events into overridable before and after
 * hooks, and then calls CallbackAfterStart. Update forwards to UpdateStep every frame. Subclasses
 * must implement RequestMenuOpen and may override closing and back-button handling.
 */
using UnityEngine;
using System;


public abstract class MenuBase : MonoBehaviour, BackButtonHandler
{
	protected virtual string PlacementTag { get { return null; } }

	void Start() {
		// resistrate transition-callbacks
		UIPanel panel = gameObject.GetComponentInChildren<UIPanel>();
		if (null != panel) {
			EZTransition transition = null;
			// Only these four names get hooks, and a name the panel lacks is skipped.
			string[]     names      = {"Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back"};
			foreach (string name in names) {
				transition = panel.GetTransition(name);
				if(null != transition) {
					transition.AddTransitionStartDelegate(this.OnTransitionStartDelegate);
					transition.AddTransitionEndDelegate(this.OnTransitionEndDelegate);
				}
			}
		}
		CallbackAfterStart();
	}



	void Update() {
		UpdateStep();
	}



	private void  OnTransitionStartDelegate(EZTransition transition) {
		// Names are matched by prefix, so the Forward and Back variants reach the same hook.
		if(transition.name.StartsWith("Bring In")){
			CallbackBeforeBringIn();
		}else if(transition.name.StartsWith("Dismiss")){
			CallbackBeforeDismiss();
		}
	}


	
	private void OnTransitionEndDelegate(EZTransition transition) {
		if(transition.name.StartsWith("Bring In")){
			CallbackAfterBringIn();

			// After each completed bring-in, a subclass whose PlacementTag is not null triggers
			// PlayHavenObserver.ContentRequest for that tag.
			if(null != PlacementTag)
			{
				PlayHavenObserver.Instance.ContentRequest(PlacementTag);
			}
		}else if(transition.name.StartsWith("Dismiss")){
			CallbackAfterDismiss();
		}
	}
	
	

	protected void OpenMenu(HomeMenuController.MenuType menuType) {
		// Does nothing when no object named HomeMenuController exists.
		GameObject controller = GameObject.Find("HomeMenuController");
		if(null != controller){
			controller.SendMessage("ShowMenuPanel", menuType);
		}
	}



    // call in Start()
	public virtual void CallbackAfterStart() {

	}



    // call in Update()
	public virtual void UpdateStep() {

	}



	public abstract void RequestMenuOpen();
	/// <summary>
	/// The default close reports Ok at once, together with the requested next menu.
	/// </summary>
	public virtual void RequestMenuClose(HomeMenuController.ResponseParameter param) {
		param.Callback.Invoke(HomeMenuController.Result.Ok, param.NextMenu);
	}
	
	

	// START BRING IN
	public virtual void CallbackBeforeBringIn() {
		
	}



	// END BRING IN
	public virtual void CallbackAfterBringIn() {
		
	}


	// START DISMISS
	public virtual void CallbackBeforeDismiss() {
		
	}


	
	// END DISMISS
	public virtual void CallbackAfterDismiss() {
		
	}


	
	// BackButtonHandler
	public virtual void OnBackButton() {
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
	}
}
