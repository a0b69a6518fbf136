/*
 * Fills the news title and text children and hooks the panel's transitions. Home menu shortcuts
 * are disabled when the "Bring In Forward" transition starts and enabled again when "Dismiss
 * Forward" ends. If the object has no UIPanel, the text is still set but no shortcut handling is
 * hooked.
 */
using UnityEngine;

public class NewsDialog : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		string title = "title";
		string text = "text";
		Setup(title, text);
		
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			EZTransition transition;
			transition = panel.GetTransition("Bring In Forward");
			// One handler serves both transitions; it tells them apart by name, so these names
			// must match the checks in OnTransitionDelegate.
			transition.AddTransitionStartDelegate(OnTransitionDelegate);
			transition = panel.GetTransition("Dismiss Forward");
			transition.AddTransitionEndDelegate(OnTransitionDelegate);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// ここまでに文字は作成しておく
	private void Setup(string title, string text)
	{
		GameObject target = null;
		SpriteText spriteText = null;
		
		// Finds the children named NewsTitle and NewsText and writes the given strings into their
		// SpriteText.
		target = UnityUtil.findGameObjectByName(gameObject, "NewsTitle");
		spriteText = target.GetComponent<SpriteText>();
		spriteText.Text = title;
		
		target = UnityUtil.findGameObjectByName(gameObject, "NewsText");
		spriteText = target.GetComponent<SpriteText>();
		spriteText.Text = text;
	}
	
	///////////////////////////////////////////
	/// EZTransition delegate
	///////////////////////////////////////////
	void OnTransitionDelegate(EZTransition transition)
	{
		if (transition.name.Equals("Bring In Forward")) {
			HomeMenuObserver.ShortcutDisable();
		}
		else if (transition.name.Equals("Dismiss Forward")) {
			HomeMenuObserver.ShortcutEnable();
		}
	}
}
