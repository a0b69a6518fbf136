/*
 * Controls the jewel pickup icon on the mission result screen. It shows one coloured icon by
 * hiding the other two and reports when its one-shot animation has ended.
 */
using UnityEngine;

public class MissionResultGetJewel : MonoBehaviour {

	public AnimationObject animationObject;
	public GameObject blueIcon;
	public GameObject redIcon;
	public GameObject yellowIcon;

	public bool IsEndAnimation()
	{
		return animationObject.IsEndOneShotAnimation();
	}

	/// <summary>
	/// With no type given, red and blue are hidden, leaving yellow.
	/// </summary>
	public void SetIconType()
	{
		redIcon.gameObject.SetActive(false);
		blueIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// Types other than red or blue sphere change nothing, so every icon keeps its current state.
	/// </summary>
	public void SetIconType(DropObjectType type)
	{
		if(type == DropObjectType.SphereRed)
		{
			blueIcon.gameObject.SetActive(false);
			yellowIcon.gameObject.SetActive(false);
		}
		else if(type == DropObjectType.SphereBlue)
     	{
			redIcon.gameObject.SetActive(false);
			yellowIcon.gameObject.SetActive(false);
		}
	}


	void Start () {
	
	}
	
	void Update () {
	
	}
}
