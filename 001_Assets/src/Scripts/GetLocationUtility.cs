/*
 * Coroutine that runs the device location service once and reports the outcome through one of two
 * callbacks, opening a small dialog on each failure path. IsBusy reads true from the start of a
 * run until it ends.
 */
using UnityEngine;
using System.Collections;

public static class GetLocationUtility {
	private static bool isBusy = false;

	public static bool IsBusy {
		get {
			return isBusy;
		}
	}
	

	public static IEnumerator GetPosition( System.Action SendProtocol, System.Action GetFailureCallback) {
		isBusy = true;
		if (! Input.location.isEnabledByUser) {
			ModalDialog.Small.Open (new ModalDialog.ResponseParameter (StaticMessage.GetMessage ("$_LOCATION_DISABLED")));
			GetFailureCallback();
			isBusy = false;
			yield break;
		}
		
		Input.location.Start ();
		// Polls once per second for up to 20 seconds while the service is still initializing; a
		// count of zero is handled as a timeout.
		int Maxwait = 20;
		while (Maxwait > 0 && Input.location.status == LocationServiceStatus.Initializing) {
			yield return new WaitForSeconds (1);
			Maxwait--;
		}
		
		if (Maxwait < 1) {
			ModalDialog.Small.Open (new ModalDialog.ResponseParameter (StaticMessage.GetMessage ("$_LOCATION_FAILER")));
			GetFailureCallback();
			isBusy = false;
			yield break;
		}
		
		if (Input.location.status == LocationServiceStatus.Failed) {
			ModalDialog.Small.Open (new ModalDialog.ResponseParameter (StaticMessage.GetMessage ("$_LOCATION_FAILER")));
			GetFailureCallback();
		}
		
		else  {
			// Called while the service is still running, before Stop below.
			SendProtocol();
		}
		
		Input.location.Stop ();
		isBusy = false;
	}
}
