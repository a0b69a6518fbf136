/*
 * Freezes the level_up clip by setting its playback speed to zero.
 */
using UnityEngine;

public class AnimaionPause : MonoBehaviour {

	void animationPause()
	{
		 animation["level_up"].speed = 0;
	}
}
