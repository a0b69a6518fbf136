/*
 * Drives the result screen shown after a mission as a base class that each concrete menu extends
 * through DoStart and DoSkip. Start waits for level loading to finish, loads the current mission
 * data, resets every badge and the skip state, and then hands control to DoStart. The coroutine
 * helpers animate the coin, time and hit point displays and cut their pauses and sounds once
 * skipping is on. Result dialogs are queued first and then opened one at a time, each close
 * opening the next, until the queue empties and the stored callback runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

public abstract class AbstractMissionResultMenu : MonoBehaviour
{
	// =========================================================================
	// Definitions
	// =========================================================================

	public const string COMPLETION_TIME_DISABLED = "--:--.---";
	/// <summary>
	/// The pause before a new record badge appears, in seconds; AnimateHitpointBar also uses it as
	/// the wait step and as the per-frame step size.
	/// </summary>
	protected const float NEW_RECORD_WAIT_SEC = 0.2f;

	// =========================================================================
	// Inspector
	// =========================================================================

	public SpriteText MissionNameText1;
	public SpriteText MissionNameText2;
	public ResultExp ExpBar;
	public SpriteText CoinText;
	public SpriteText TimeText;
	public GameObject NewRecordCoin;
	public GameObject NewRecordTime;
	public GameObject ClearIcon;
	public GameObject FeverUp;
	public GameObject SkipButton;
	public GameObject Button;  // Return to Top button gameobject
	public EffectFireworks Fireworks;

	/// <summary>
	/// Called once from Start, after the mission data is loaded and the shared widgets are reset.
	/// </summary>
	protected abstract void DoStart();

	// =========================================================================
	// Properties
	// =========================================================================

	protected MissionResultInfo missionResult { get { return missionData.Result; } }

	/// <summary>
	/// Unlike missionResult, this returns false instead of throwing when no mission data has been
	/// loaded yet.
	/// </summary>
	protected bool missionAccomplished {
		get { return missionData != null && missionData.Result.MissionAccomplished; }
	}

	/// <summary>
	/// Set only through SetSkip, which also copies it into ExpBar and ResultCountup.
	/// </summary>
	protected bool skip { get; private set; }

	// =========================================================================
	// Variables
	// =========================================================================

	protected CurrentMissionData missionData;

	/// <summary>
	/// Dialogs waiting to be shown by OpenNextDialog, opened first in, first out.
	/// </summary>
	private Queue<ResultDialog> resultDialogQueue = new Queue<ResultDialog>();

	/// <summary>
	/// Runs once the queue is empty after OpenDialogs starts the chain.
	/// </summary>
	private System.Action postDialogCallback;
	private bool          skipEnabled;

	// =========================================================================
	// Methods
	// =========================================================================

	protected IEnumerator AnimateCoinsCollected(MessageResourceInfo coinInfo, bool newRecord)
	{
		// With no coin info or zero coins, nothing is counted up and no badge is shown.
		if (coinInfo != null && coinInfo.Num > 0) {
			yield return StartCoroutine(ResultCountup.CountUpDirection(CoinText, coinInfo.Num, string.Empty));
			if (newRecord) {
				// When skipping, the pause and the sound are dropped but the badge is still shown.
				if (!skip) {
					yield return new WaitForSeconds(NEW_RECORD_WAIT_SEC);
				}
				NewRecordCoin.SetActive(true);
				if (!skip) {
					SeHandler.Instance.Play(9);
				}
			}
		}
		yield break;
	}

	protected IEnumerator AnimateHitpointBar(UIProgressBar bar, float from, float to)
	{
		// Sets the start value at once, then waits up to five steps of 0.2 s (1 s in all), leaving
		// early if skip is set.
		bar.Value = from;
		int i = 0;

		while (i < 5 && !skip) {
			yield return new WaitForSeconds(NEW_RECORD_WAIT_SEC);
			i++;
		}

		bool done = false;

		// Animate the hitpoint bar from current to ending percent.
		do {
			// Near the target the bar closes a share of the remaining gap each frame; farther away
			// it moves a capped step. At 60 fps the share is about 0.095, so a gap of 0.05 shrinks
			// by about 0.005 per frame, while a gap of 0.5 moves by about 0.019. A target above
			// the current value gives a negative gap, so the bar rises instead.
			if (bar.Value - to < NEW_RECORD_WAIT_SEC) {
				bar.Value -= (bar.Value - to) * (1.0f - Mathf.Exp(-6.0f * Time.deltaTime));
			} else {
				bar.Value -= NEW_RECORD_WAIT_SEC * (1.0f - Mathf.Exp(-6.0f * Time.deltaTime));
			}
			// Snaps to the target when it is within 0.01 or skip is on; the loop still yields one
			// more frame before it exits.
			if (Mathf.Abs(bar.Value - to) < 0.01f || skip) {
				bar.Value = to;
				done = true;
			}
			yield return null;
		} while (!done);

		yield break;
	}

	protected IEnumerator AnimateTime(int ms, bool newRecord)
	{
		yield return StartCoroutine(ResultCountup.CountUpTimer(TimeText, ms));
		if (newRecord) {
			if (!skip) {
				yield return new WaitForSeconds(NEW_RECORD_WAIT_SEC);
			}
			NewRecordTime.SetActive(true);
			if (!skip) {
				SeHandler.Instance.Play(9);
			}
		}
		yield break;
	}

	protected virtual void DoSkip()
	{}

	private IEnumerator Start()
	{
		// Waits at least one frame, and longer while a level is still loading.
		do {
			yield return null;
		} while (Application.isLoadingLevel);

		GameObjectUtility.CreateWithComponent<AssetCacheManager>(gameObject);

		SceneLoader.Instance.RequestActiveLevel();

		missionData = GameDataUtility.GetCurrentMissionData();

		// Resets the shared widgets before DoStart so that a subclass only sets what it needs.
		TimeText.Text = COMPLETION_TIME_DISABLED;
		Button.SetActive(false);

		ClearIcon.SetActive(false);
		NewRecordCoin.SetActive(false);
		NewRecordTime.SetActive(false);
		FeverUp.SetActive(false);
		SetSkip(false);
		SetSkipEnabled(false);

		DoStart();

		// A failed mission stops the background music at once, after DoStart has run.
		if (!missionData.Result.MissionAccomplished) {
			SoundUtility.StopBgmImmediately();
		}
	}

	protected void OnSkipButton()
	{
		// Ignored while already skipping, while skipping is disabled, or while the experience bar
		// waits on a dialog.
		if (skip || skipEnabled == false || ExpBar.dialogWaiting) {
			return;
		}

		// Disabling the button first means a second tap cannot run DoSkip again.
		SetSkipEnabled(false);
		SetSkip(true);
		DoSkip();
	}

	// Open all dialogs in the order they were queued, then call the callback.
	protected void OpenDialogs(System.Action callback)
	{
		postDialogCallback = callback;
		OpenNextDialog();
	}

	// Open the next dialog, or the callback function after all dialog is closed.
	protected void OpenNextDialog()
	{
		// Each dialog built by the four-argument QueueResultDialog calls back here on close, which
		// keeps the chain going.
		if (resultDialogQueue.Count > 0) {
			ModalDialog.Result.Open(resultDialogQueue.Dequeue());
		} else if (postDialogCallback != null) {
			postDialogCallback();
		}
	}

	protected void QueueMissionFailedDialog(string messageKey)
	{
		// The message key is looked up and shown under the mission failed logo.
		QueueResultDialog(ModalDialogResult.logoType.missionfailed, StaticMessage.GetMessage(messageKey));
	}

	protected void QueueRankingDialog(List<MessageRankingEventInfo> rankingInfos)
	{
		// Queues nothing for a null or empty list and shows only the first entry.
		if (rankingInfos != null && rankingInfos.Count > 0) {
			StringBuilder text = new StringBuilder();
			RankingUtils.AppendRankingResults(text, rankingInfos[0], false);
			QueueResultDialog(ModalDialogResult.logoType.none, text.ToString());
		}
	}

	protected void QueueResultDialog(ModalDialogResult.logoType logoType, string message)
	{
		QueueResultDialog(logoType, message, false, -1);
	}

	protected void QueueResultDialog(ModalDialogResult.logoType logoType, string message, bool effectflag, int seid)
	{
		// OpenNextDialog as the response callback is what chains this dialog to the next one in
		// the queue.
		ModalDialog.ResponseParameter responseParam = new ModalDialog.ResponseParameter(message, OpenNextDialog);
		QueueResultDialog(new ResultDialog(logoType, responseParam, effectflag, seid));
	}

	protected void QueueResultDialog(ResultDialog dialog)
	{
		// A dialog queued directly through this overload continues the chain only if its own
		// response parameter calls OpenNextDialog.
		resultDialogQueue.Enqueue(dialog);
	}

	protected void SetCoinsCollected(MessageResourceInfo coinInfo, bool newRecord)
	{
		// The non-animated counterpart of AnimateCoinsCollected, with the same zero-coin rule.
		if (coinInfo != null && coinInfo.Num > 0) {
			CoinText.Text = coinInfo.ToString();
			ShowNewRecord(NewRecordCoin, newRecord);
		}
	}

	protected void SetMissionCleared()
	{
		ClearIcon.SetActive(true);
		Fireworks.StartFireworks();
		SeHandler.Instance.Play(24);
	}

	protected void SetMissionName(string name)
	{
		MissionNameText1.Text = name;
		MissionNameText2.Text = name;
	}

	private void SetSkip(bool _skip)
	{
		// ResultCountup.skip is set through the class, so every count-up in progress sees the same
		// flag.
		skip = _skip;

		ExpBar.skip = _skip;
		ResultCountup.skip = _skip;
	}

	protected void SetSkipEnabled(bool _enabled)
	{
		skipEnabled = _enabled;
		SkipButton.SetActive(_enabled);
		// The button is both deactivated and scaled to zero when disabled.
		SkipButton.transform.localScale = _enabled ? Vector3.one : Vector3.zero;
	}

	protected void SetTimerText(int ms, bool newRecord)
	{
		// The non-animated counterpart of AnimateTime.
		ResultCountup.SetTimerText(TimeText, ms);
		ShowNewRecord(NewRecordTime, newRecord);
	}

	// Show / Hide the new record image.
	protected void ShowNewRecord(GameObject sprite, bool show)
	{
		if (show) {
			// Turns the badge on only when it is inactive and its animation is not playing, so an
			// active badge is not restarted.
			if (!sprite.activeSelf && !sprite.animation.isPlaying) {
				sprite.SetActive(true);
			}
		} else {
			sprite.SetActive(false);
		}
	}
}
