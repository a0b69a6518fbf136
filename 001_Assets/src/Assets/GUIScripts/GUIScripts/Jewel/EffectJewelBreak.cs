/*
 * Plays a jewel-breaking particle burst at a target transform, then removes itself after five
 * seconds. The jewel colour chooses the prefab, and yellow also adds a flash line. For miracle
 * breaks the effect moves to an overlay layer.
 */
using UnityEngine;

public class EffectJewelBreak : MonoBehaviour {
	public GameObject BreakEffectBlue;
	public GameObject BreakEffectRed;
	public GameObject BreakEffectYellow;
	public GameObject FlashLine;
	public enum BreakJewelType
	{
		Red,
		Blue,
		Yellow,
	}

	/// <summary>
	/// This overload always uses the yellow effect. Unlike the typed overload, it adds no flash
	/// line and leaves the effect's local position as instantiated.
	/// </summary>
	public void ShowBreakJewelEffect(Transform trans)
	{
		GameObject effect =  (GameObject)Instantiate(BreakEffectYellow);
		effect.transform.parent = gameObject.transform;
		gameObject.transform.parent = trans;
		gameObject.transform.localPosition = Vector3.zero;
		
		Destroy(gameObject, 5);	
	}

	public void ShowBreakJewelEffect(BreakJewelType type, Transform trans)
	{
		ShowBreakJewelEffect(type, trans, false);
	}
	
	public void ShowBreakJewelEffect(BreakJewelType type, Transform trans, bool miracle)
	{
		GameObject effect;
		switch(type)
		{
		case BreakJewelType.Blue:
			effect =  (GameObject)Instantiate(BreakEffectBlue);
			break;

		case BreakJewelType.Red:
			effect =  (GameObject)Instantiate(BreakEffectRed);
			break;

		case BreakJewelType.Yellow:
			effect =  (GameObject)Instantiate(BreakEffectYellow);
			GameObject flashLine = (GameObject)Instantiate(FlashLine);
			flashLine.transform.parent = gameObject.transform;
			// The flash line is placed 7 units along local z from the host.
			flashLine.transform.localPosition = new Vector3(0,0,7);
			break;

		// An int cast to this enum that matches none of the three names lands here, and an empty
		// GameObject lets the shared code below run.
		default:
			effect = new GameObject();
			break;
		}

		effect.transform.parent = gameObject.transform;
		effect.transform.localPosition = Vector3.zero;
		
		gameObject.transform.parent = trans;
		gameObject.transform.localPosition = Vector3.zero;

		// Only the main effect is moved to the overlay layer; the yellow flash line keeps its own
		// layer.
		if(miracle)
		{
			GameObjectUtility.SetLayerRecursively(
				effect.transform, 
				LayerMask.NameToLayer("OverwrapGUI3"));
		}

		// The destroy targets the host, so the effect and any flash line go with it.
		Destroy(gameObject, 5);
	}
	
}
