/*
 * Switches a tab between its selected sprite and its unselected button; subclasses may override
 * this.
 */
using UnityEngine;

public class AbstractTab : MonoBehaviour
{
	public UIButton inactiveButton;
	public SimSprite activeSprite;

	public virtual void SetSelected(bool selected)
	{
		activeSprite.gameObject.SetActive(selected);
		inactiveButton.gameObject.SetActive(!selected);
	}

}
