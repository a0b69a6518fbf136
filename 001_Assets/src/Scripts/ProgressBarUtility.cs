/*
 * Coroutine that eases a progress bar from pos toward target, one step per frame.
 */
using UnityEngine;
using System.Collections;

public static class ProgressBarUtility {
	public static IEnumerator Animator( UIProgressBar bar, float pos, float target ) {
		bool exit = false;
		do {
			yield return null;
			// Moves 1 - e^(-6·dt) of the gap each frame, about 9.5% at 60 fps, so the pace does
			// not depend on frame rate; within 0.01 it snaps to target.
			pos = pos + (target - pos) * ( 1.0f - Mathf.Exp( -6.0f * Time.deltaTime ));
			if( Mathf.Abs(target - pos ) < 0.01f ) {
				exit = true;
				pos = target;
			}
			bar.Value = pos;
		}while(exit == false );
	}
}
