/*
 * Tappable text that opens its URL in the system browser. Start adds a tap handler to the button,
 * and Setup sets the label and URL. A tap with no URL set does nothing.
 */
using UnityEngine;

public class SNSWebLink : MonoBehaviour 
{
	public UIButton button;
	public SpriteText linkText;
	
	void Start()
	{
		if (button != null)
		{
			button.AddInputDelegate(acb);
		}
	}

	void Update()
	{
	}

	public void Setup(string message, string url)
	{
		linkText.Text = message;
		webUrl = url;
	}

	private void acb(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!string.IsNullOrEmpty (webUrl)) {
				Application.OpenURL (webUrl);
			}
		}
	}

	private string webUrl;
}
