/*
 * Runs the new-player name entry screen. Start loads the tutorial scene additively, turns IME
 * composition on, and starts a coroutine that waits for the scene, a tutorial-present response and
 * the opening tutorial sequence before the panel slides in. A single LoginSequentialControl serves
 * as a gate throughout: each step calls Pause, registers a callback that calls Resume, then waits
 * on it. Confirming a valid name runs registration and then a game-services request. It then
 * restores the IME mode, dismisses the panel and moves on to the pre-first-battle tutorial, while
 * isBusy blocks a second confirmation.
 */
using UnityEngine;
using System.Collections;


public class NewEntry : MonoBehaviour, BackButtonHandler
{
	private const int minChars = 2;

	public UIPanel panel = null;
	public UITextField textField = null;
	public SpriteText entryName = null;

	/// <summary>
	/// Set when the confirmation dialog opens. Cleared on cancel or on a failed registration so the
	/// player can try again.
	/// </summary>
	private bool isBusy = false;

	private class LoginSequentialControl : SequentialControl
	{
		/// <summary>
		/// Holds the registration result from NetworkRegister. It is read after the wait and again
		/// when the pre-battle tutorial closes.
		/// </summary>
		public bool IsLogined { get; set; }
	}

	private LoginSequentialControl mySequentialControl;
	/// <summary>
	/// IME composition mode in effect before Start changed it. It is put back only after
	/// registration and the game-services request finish.
	/// </summary>
	private IMECompositionMode imeMode;

	private void Start()
	{
		SceneLoader.Instance.RequestLoadLevelAdditive("Tutorial", typeof(Tutorial));

		isBusy = false;

		mySequentialControl = new LoginSequentialControl();

		imeMode = Input.imeCompositionMode;
		// Composition is switched on so the name field can take composed (for example Japanese)
		// input.
		Input.imeCompositionMode = IMECompositionMode.On;

		StartCoroutine(WaitForLoadLevel());
	}

	IEnumerator WaitForLoadLevel()
	{

		yield return StartCoroutine(SceneLoader.Instance.WaitForReady());

		// The additively loaded Tutorial level is only activated once WaitForReady has finished.
		SceneLoader.Instance.RequestActiveLevel();

		SoundUtility.PlayBgm(10);

		// The gate is paused before the request component is created. The response stores the
		// present monster id in the tutorial status and reopens the gate.
		mySequentialControl.Pause();

		NetworkTutorialPresent service = GameObjectUtility.CreateWithComponent<NetworkTutorialPresent>(gameObject);
		service.OnReceiveResponse += (int arg1) =>
		{
			Observer.TutorialStatus.PresentMonsterId = arg1;
			mySequentialControl.Resume();
		};

		yield return StartCoroutine(mySequentialControl.Wait());

		// The second wait covers the opening tutorial sequence. When it closes, back-button
		// handling is pushed and the panel is brought in, so input only reaches this screen after
		// the tutorial.
		mySequentialControl.Pause();

		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqOpening));
		seq.OnClose += () =>
		{
			ResidentModule.Instance.PushHandler(this);

			panel.BringIn();

			mySequentialControl.Resume();
		};

		yield return StartCoroutine(mySequentialControl.Wait());		
	}
	
	public void OnBackButton()
	{
		// The back button behaves like the confirm button and opens the confirmation dialog,
		// unless a confirmation is already in progress.
		if (isBusy == false) { OnButton(); }
	}

	void OnButton()
	{
		// Validation runs before the busy check, so an invalid name shows the notice even while
		// busy.
		if (CheckUserName() == false)
		{
			ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_NEWENTRY_NOTICE")));
			return;
		}
		if (isBusy == false)
		{
			isBusy = true;

			ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				string.Format(StaticMessage.GetMessage("$_NEWENTRY_CONFIRM"), textField.Text),
				StaticMessage.GetMessage("$_NEWENTRY_YES"),
				StaticMessage.GetMessage("$_NEWENTRY_CANCEL"),
				() =>
				{
					StartCoroutine(WaitForRegister());
				}, () =>
				{
					isBusy = false;
				}));
		}
	}

	IEnumerator WaitForRegister()
	{
		// The field is locked so the name cannot change while the request is in flight.
		textField.controlIsEnabled = false;

		mySequentialControl.Pause();

		{
			NetworkRegister service = GameObjectUtility.CreateWithComponent<NetworkRegister>(gameObject);
			service.PlayerName = textField.Text;
			service.OnReceiveResponse += (response) =>
			{
				mySequentialControl.IsLogined = response;
				mySequentialControl.Resume();
			};
		}

		yield return StartCoroutine(mySequentialControl.Wait());

		// On failure the field is unlocked and isBusy cleared, and the coroutine ends so the
		// player can submit again.
		if (mySequentialControl.IsLogined == false)
		{
			isBusy = false;
			textField.controlIsEnabled = true;
			yield break;			
		}

		// The back-button handler pushed after the opening tutorial is removed once registration
		// succeeds.
		ResidentModule.Instance.PopHandler(this);

		mySequentialControl.Pause();

		{
			var service = GameObjectUtility.CreateWithComponent<NetworkGameServices>(this.gameObject);

			service.OnNewEntry = true;

			// The callback resumes the gate whatever the success value, so the flow always
			// continues to analytics and the panel dismissal.
			service.Callback += (success) =>
			{
				mySequentialControl.Resume();
			};
		}

		yield return StartCoroutine(mySequentialControl.Wait());

		AnalyticsManager.AddNewPlayer();

		Input.imeCompositionMode = imeMode;

		panel.Dismiss();
		// The temporary transition delegate reopens the gate when the dismiss transition reports
		// back, so the pre-battle tutorial starts after the panel has gone.
		panel.AddTempTransitionDelegate((p, t) =>
		{
			mySequentialControl.Resume();
		});

		mySequentialControl.Pause();

		yield return StartCoroutine(mySequentialControl.Wait());
		
		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqPreFirstBattle));
		seq.OnClose += () =>
		{
			if (mySequentialControl.IsLogined)
			{
				TutorialLoadLevel.Continue(1);
			}
			else
			{
				isBusy = false;
				textField.controlIsEnabled = true;
			}
		};
	}

	bool CheckUserName()
	{
		// Example: a one-character name fails, and a name exactly textField.maxLength long passes.
		if (entryName.Text.Length < 2) 
			return false;
		if (entryName.Text.Length > textField.maxLength)
			return false;
		return true;
	}
}
