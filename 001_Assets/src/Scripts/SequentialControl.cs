/*
 * Lets a coroutine wait until another party calls Resume or Cancel; once Wait ends, IsCancel tells
 * which of the two happened.
 */
using UnityEngine;
using System.Collections;

public class SequentialControl {
	public bool IsWaiting { get; private set; }
	public bool IsCancel { get; private set; }
	
	public void Pause() {
		IsWaiting = true;
		IsCancel = false;
	}
	
	public void Resume() {
		IsWaiting = false;
	}
	
	public void Cancel() {
		IsCancel = true;
		Resume();
	}
	
	public IEnumerator Wait() {
		do {
			yield return null;
		}while(IsWaiting);
	}
}
