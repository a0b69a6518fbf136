/*
 * Shows the tutorial battle results. Start loads the tutorial level additively, adds the mission's
 * gold to the saved tutorial status, sets mission names and fixed rank values for the step, then
 * runs the sequence for step 2, 4 or 9. Each sequence loads the old and new rank rows, plays the
 * experience bar, which can open OpenRankUpDialog, and counts up gold and any jewels. It then
 * waits for a dialogue or notification, draws an arrow and clears isWaiting, after which OnButton
 * advances the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Text;

public class TutorialMissionResultMenu : TutorialMenuBase
{
	public StatusPanel statusPanel = null;

	// 各リザルトの表示.
	public SpriteText goldCoinText = null;
	public SpriteText redJewelText = null;
	public SpriteText blueJewelText = null;
	public ResultExp ExpBar = null;

	// 戦闘でプレイヤーが通過したミッション名の表示.
	public SpriteText[] missionName;

	//ポップアップ
	private ResultDialog DialogRankup;

	/// <summary>
	/// Set true in Start. The first sequence's dialogue close clears it, and the other two
	/// sequences clear it at their end. For any other step nothing clears it, so OnButton stays
	/// inert.
	/// </summary>
	private bool isWaiting = false;

	// ランクアップ時のアニメに使用.
	private int newRank;
	private int newExp;
	private int oldRank;
	private int oldExp;
	private DataPlayerRankRow oldRankData;
	private DataPlayerRankRow newRankData;

	private IEnumerator Start()
	{
		SceneLoader.Instance.LoadLevelAdditive("Tutorial");

		do
		{
			yield return null;
		}
		while (Application.isLoadingLevel);

		CurrentMissionData missionData = GameDataUtility.GetCurrentMissionData();

		// ※ 途中で変な終わり方をしないために今のうちから足しこんでおく.
		Observer.TutorialStatus.GoldCoin += missionData.Result.GoldCoin;
		Observer.TutorialStatus.Save();

		int step = Observer.TutorialStatus.Step;
		Tutorial.Settings.SetPlayerParameter(step);

		// ミッション名の表示.
		foreach(SpriteText title in missionName)
		{
			title.Text = missionData.MissionInfo.ViewName;
		}

		// ランクアップ時にランク、経験値バーのアニメーションに使用.
		if (step == 2)
		{
			newRank = 2;
			newExp = 0;
			oldRank = 1;
			oldExp = 0;
		}
		else if (step == 4)
		{
			newRank = 3;
			newExp = 0;
			oldRank = 2;
			oldExp = 0;
		}
		else if (step == 9)
		{
			newRank = 4;
			newExp = 0;
			oldRank = 3;
			oldExp = 0;
		}

		statusPanel.SetupPanel();

		SceneLoader.Instance.RequestActiveLevel();

		isWaiting = true;

		if (step == 2)
		{
			yield return StartCoroutine(SeqFirstBattleFinished());
		}
		else if (step == 4)
		{
			yield return StartCoroutine(SeqSecondBattleFinished());
		}
		else if (step == 9)
		{
			yield return StartCoroutine(SeqThirdBattleFinished());
		}
	}

	private void Update()
	{

	}

	private void OnButton()
	{
		if (!isWaiting)
		{
			TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
		}
	}

	// １回戦終了後
	private IEnumerator SeqFirstBattleFinished()
	{
		// Rows for ranks 1 and 2, matching oldRank and newRank set in Start; OpenRankUpDialog
		// reads them.
		oldRankData = DataTableUtility.GetPlayerRankData(1);
		newRankData = DataTableUtility.GetPlayerRankData(2);

		// ここでパラメータのアニメを制御.
		yield return StartCoroutine(SeqParameterAnim());

		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqPostFirstBattle));
		// Closing the dialogue both ends the wait loop below and enables OnButton.
		seq.OnClose += () => { isWaiting = false; };
		do
		{
			yield return null;
		}
		while (isWaiting);

		CreateArrow(new Vector3(0, -300.0f, -6.0f), Quaternion.identity);
	}

	// ２回戦終了後
	private IEnumerator SeqSecondBattleFinished()
	{
		oldRankData = DataTableUtility.GetPlayerRankData(2);
		newRankData = DataTableUtility.GetPlayerRankData(3);

		// ここでパラメータのアニメを制御.
		yield return StartCoroutine(SeqParameterAnim());

		// The second and third battles wait on WaitNotify instead of a dialogue, and clear
		// isWaiting only after the arrow is drawn.
		yield return StartCoroutine(WaitNotify());

		CreateArrow(new Vector3(0, -300.0f, -6.0f), Quaternion.identity);

		isWaiting = false;
	}

	// ３回戦終了後
	private IEnumerator SeqThirdBattleFinished()
	{
		oldRankData = DataTableUtility.GetPlayerRankData(3);
		newRankData = DataTableUtility.GetPlayerRankData(4);
		
		// ここでパラメータのアニメを制御.
		yield return StartCoroutine(SeqParameterAnim());

		yield return StartCoroutine(WaitNotify());

		CreateArrow(new Vector3(0, -300.0f, -6.0f), Quaternion.identity);

		isWaiting = false;
	}

	// 各リザルトのアニメ.
	private IEnumerator SeqParameterAnim()
	{
		CurrentMissionData missionData = GameDataUtility.GetCurrentMissionData();

		// リザルトデータをプレイヤーデータにセットしてしまう手法はしないように.
		MissionResultInfo result = missionData.Result;

		// プレイヤーの状態をセーブしておく.
		PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
		playerParam.Update();

		yield return new WaitForSeconds(0.5f);

		// The bar calls this hook on rank-up; the dialogue's OK callback clears
		// ExpBar.dialogWaiting.
		ExpBar.open = OpenRankUpDialog;
		yield return StartCoroutine(ExpBar.ExpBarMove(newRank, newExp, oldRank, oldExp));

		yield return StartCoroutine(ResultCountup.CountUpDirection(goldCoinText, result.GoldCoin, string.Empty));

		// Jewel counters run only for positive amounts, while gold always counts up, even at zero.
		if (result.BlueJewel > 0)
		{
			yield return StartCoroutine(ResultCountup.CountUpDirection(blueJewelText, result.BlueJewel, string.Empty));
		}

		if (result.RedJewel > 0)
		{
			yield return StartCoroutine(ResultCountup.CountUpDirection(redJewelText, result.RedJewel, string.Empty));
		}
		
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Needs oldRankData and newRankData set first. The message has a rank-up line with the new
	/// rank id, one line for each of team cost, stamina and friend limit that rose, and always a
	/// final stamina line. For example, stamina rising from 20 to 22 with the other limits equal
	/// gives three lines.
	/// </summary>
	private void OpenRankUpDialog()
	{
		// ランクアップ時にポップするダイアログ.
		StringBuilder builder = new StringBuilder();
		builder.Append(string.Format(StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP"), newRankData.id));
		builder.Append("\n\n");
		if (oldRankData.max_cost < newRankData.max_cost)
		{
			builder.Append(string.Format(StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_TEAMCOST_UP"), oldRankData.max_cost, newRankData.max_cost));
			builder.Append("\n");
		}
		if (oldRankData.stamina < newRankData.stamina)
		{
			builder.Append(string.Format(StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_STAMINA_UP"), oldRankData.stamina, newRankData.stamina));
			builder.Append("\n");
		}
		if (oldRankData.max_friend < newRankData.max_friend)
		{
			builder.Append(string.Format(StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_FRIEND_UP"), oldRankData.max_friend, newRankData.max_friend));
			builder.Append("\n");
		}
		builder.Append(StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_STAMINA_FULL"));

		DialogRankup = new ResultDialog(ModalDialogResult.logoType.rankup,
		new ModalDialog.ResponseParameter(builder.ToString(), "OK", () =>
		{
			ExpBar.dialogWaiting = false;
		}), true, 23);

		ModalDialog.Result.Open(DialogRankup);
	}
}
