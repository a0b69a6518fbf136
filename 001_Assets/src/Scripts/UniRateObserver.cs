/*
 * Wraps the UniRate rating prompt. Setup configures it once, after which mission completions, rare
 * summons and purchases decide whether the prompt appears. Each caller hands in a continuation: it
 * runs at once when no prompt is shown, or later from one of UniRate's user-choice or failure
 * events. Every UniRate call is wrapped in try/catch, so a plugin exception is logged instead of
 * stopping the game flow. Before Setup succeeds, mission counts are ignored and callbacks run at
 * once.
 */
using System;
using UnityEngine;

/// <summary>
/// アプリ評価をポップアップで表示するためのスクリプト
/// </summary>
public class UniRateObserver
{
	/// <summary>
	/// ミッションがこの回数完了したら評価してもらいます
	/// </summary>
	const int MISSIONS_UNTIL_PROMPT = 5;
	
	/// <summary>
	/// このクラスをシングルトン化します
	/// </summary>
	private static UniRateObserver _instance = null;
	/// <summary>
	/// Created on first access; there is no MonoBehaviour behind it.
	/// </summary>
	public static UniRateObserver Instance {
		get {
			if (_instance == null) {
				_instance = new UniRateObserver();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 評価ポップアップを表示した際に記録しておくコールバック
	/// </summary>
	private Action callbackAfterRating = null;

	/// <summary>
	/// アプリ評価ポップアップの初期化をした場合true
	/// </summary>
	private bool isSetup = false;

	/// <summary>
	/// 内部のカウンタを評価ポップアップを表示する条件まで高める
	/// </summary>
	private void FastForwardMissionCount()
	{
		if (!isSetup) {
			return;
		}
		try {
			UniRate uniRate = UniRate.Instance;

			// Raises eventCount to the threshold and never lowers it, e.g. 2 with a threshold of 5
			// becomes 5.
			if (uniRate.eventCount < uniRate.eventsUntilPrompt) {
				uniRate.eventCount = uniRate.eventsUntilPrompt;
			}
		} catch (Exception e) {
			Debug.LogError("Error logging UniRate event: " + e.Message);
		}
	}

	/// <summary>
	/// ミッションクリアしたらカウントを1増やす
	/// </summary>
	public void IncrementMissionCount()
	{
		// Missions completed before Setup are not counted.
		if (!isSetup) {
			return;
		}
		try {
			UniRate.Instance.LogEvent(false);
		} catch (Exception e) {
			Debug.LogError("Error logging UniRate event: " + e.Message);
		}
	}

	/// <summary>
	/// レアを召喚した際にアプリ評価ポップアップを表示する条件を満たす
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void RareSummoned(Action callback)
	{
		// Forcing the count first lets the prompt check pass right after a rare summon or
		// purchase.
		if (isSetup) {
			FastForwardMissionCount();
			PromptForRating(callback);
		} else {
			callback();
		}
	}

	/// <summary>
	/// 課金を行った際にアプリ評価ポップアップを表示する条件を満たす
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void InAppPurchaseCompleted(Action callback)
	{
		RareSummoned(callback);
	}
	
	/// <summary>
	/// 条件を満たしていればユーザに評価をお願いするポップアップを表示する
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void PromptForRating(Action callback)
	{
		// Stored first so that the final Callback() runs it when no prompt is shown. After a
		// successful ShowPrompt it waits for a UniRate event instead.
		callbackAfterRating = callback;
		
		if (isSetup) {				
			bool showRating = false;
			
			try {
				showRating = UniRate.Instance.ShouldPromptForRating();
			} catch (Exception e) {
				Debug.LogError("Error calling UniRate.ShouldPromptForRating: " + e.Message);
			}
			// If ShowPrompt throws, control falls through to Callback(), so the caller is not left
			// waiting.
			if (showRating) {
				try {
					UniRate.Instance.ShowPrompt();
					return;
				} catch (Exception e) {
					Debug.LogError("Error calling UniRate.ShowPrompt: " + e.Message);
				}
			}
		}
		
		Callback();
	}

	public void Reset()
	{
	}

	/// <summary>
	/// 評価ポップアップを使うための初期化をする
	/// </summary>
	public void Setup()
	{
		if (!isSetup) {
			try {
				UniRate uniRate = UniRate.Instance;

				// isSetup turns true only when the instance exists and no exception occurred,
				// otherwise a later Setup tries again.
				if (uniRate != null) {
					uniRate.daysUntilPrompt          = 0;
					uniRate.eventsUntilPrompt        = MISSIONS_UNTIL_PROMPT;
					uniRate.promptAtLaunch           = false;
					uniRate.usesUntilPrompt          = 0;
					uniRate.applicationName          = "Dragon Coins";
					uniRate.applicationVersion       = GameContext.Instance.VersionString;
					uniRate.applicationBundleID      = "com.dorbetor.DragonCoins.en";
					uniRate.OnUniRateFaild          += OnUniRateFaild;
					uniRate.OnUserAttemptToRate     += Callback;
					uniRate.OnUserDeclinedToRate    += Callback;
					uniRate.OnUserWantReminderToRate += Callback;

					isSetup = true;
				}

			} catch (Exception e) {
				Debug.LogError("Error setting up UniRate and its listeners: " + e.Message);
			}
		}
	}
	
	/// <summary>
	/// 評価ポップアップを表示した際に記録しておいたコールバックを呼ぶ
	/// </summary>
	private void Callback()
	{
		// Cleared after the call so that repeated UniRate events find nothing to run.
		if (callbackAfterRating != null) {
			callbackAfterRating();
			callbackAfterRating = null;
		}
	}

	/// <summary>
	/// 評価ポップアップでエラーが発生した際に呼ばれるコールバック
	/// </summary>
	/// <param name="error">Error.</param>
	private void OnUniRateFaild(UniRate.Error error)
	{
		Callback();
	}
}
