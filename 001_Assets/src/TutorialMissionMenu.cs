/*
 * Runs the tutorial's menu scene. Start loads the tutorial level additively, reads the saved
 * tutorial step and runs the one coroutine sequence for that step: first or second mission
 * selection, team formation, synthesis, gacha or closing. A sequence brings panels in, starts a
 * dialogue sequence and polls a local flag until its OnClose fires, then polls isMenuBusy until a
 * button handler or callback clears it. Pause callbacks from a dialogue place guide arrows and
 * unlock input cut by cut, while the button handlers remove arrows and resume the dialogue. A step
 * ends with TutorialLoadLevel.Continue for the current step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialMissionMenu : TutorialMenuBase
{
	/// <summary>
	/// Waited before the mission list is set up in both mission-selection sequences; at 0 there is
	/// no timed pause.
	/// </summary>
	private const float DELAY_PRE_MISSION_ITEM_SLIDE_IN = 0.0f;
	
	public StatusPanel status = null;
	public UIPanel statusPanel = null;
	public UIPanel missionPanel = null;
	public UIPanel friendPanel = null;
	public UIPanel monsterMenuPanel = null;
	public UIPanel monsterTeamMenuPanel = null;
	public UIPanel monsterSynthesisMenuPanel = null;
	public UIPanel gachaPanel = null;

	public GameObject shortcutMenu = null;

	/// <summary>
	/// Prefab instantiated once in Start as DragEnterMarkerObj; SetDragEnterMarker and
	/// ResetDragEnterMarker move that instance, not this asset.
	/// </summary>
	public Object dragEnterMarker = null;

	public TutorialMissionSelectMenu missionSelectMenu = null;
	public TutorialMissionFriendMenu friendSelectMenu = null;

	public TutorialMonsterMenu monsterMenu = null;
	public TutorialMonsterTeamMenu monsterTeamMenu = null;
	public TutorialMonsterSynthesisMenu monsterSynthesisMenu = null;
	public GachaEvent gachaEvent = null;

	/// <summary>
	/// Guards OnButton so NotifyAndSceneChange starts only once: Start clears it and OnButton sets
	/// it, and nothing here clears it again, so later presses are ignored.
	/// </summary>
	private bool isBusy = false;
	/// <summary>
	/// Set in Start and again when the friend panel comes in. OnButton returns early while it is
	/// true, and OnFriendSelectButton clears it just before calling OnButton, so in the
	/// mission-selection steps only the ally button gets past this check.
	/// </summary>
	private bool isWaitingSeq = false;
	/// <summary>
	/// Set before each menu is brought in and polled by the sequences. OnMissionSelectButton,
	/// OnTeamButton, OnSynthesisButton or the gacha close callback clears it.
	/// </summary>
	private bool isMenuBusy = false;
	/// <summary>
	/// Cancels an arrow already scheduled by WaitForArrow. OnSetLeaderButton and
	/// OnCloseFusionDialog set it, and WaitForArrow checks it after its 0.8 s delay.
	/// </summary>
	private bool dontCreateArrow = false;

	private GameObject DragEnterMarkerObj = null;

	/// <summary>
	/// Arrow positions shared by both mission-selection sequences.
	/// </summary>
	static Vector3 MISSION_START_BUTTON_POSITION = new Vector3(171.0f, -190.0f, -6.0f);
	static Vector3 ALLY_SELECT_BUTTON_POSITION = new Vector3(187.0f, 125.0f, -6.0f);

	/// <summary>
	/// Searches the scene on every read instead of caching, and yields null when no instance
	/// exists.
	/// </summary>
	public static TutorialMissionMenu Instance
	{
		get { return FindObjectOfType(typeof(TutorialMissionMenu)) as TutorialMissionMenu; }
	}

	private IEnumerator Start()
	{
		// Start is a coroutine: it polls Application.isLoadingLevel every frame and reads no
		// tutorial data until the additive load has finished.
		SceneLoader.Instance.LoadLevelAdditiveAsync("Tutorial");

		do
		{
			yield return null;
		}
		while (Application.isLoadingLevel);

		// Read once; the same value picks the player parameters and the sequence below. Any step
		// other than 3, 6, 7, 8, 10 or 11 runs no sequence and leaves isWaitingSeq true, so
		// OnButton does nothing.
		int step = Observer.TutorialStatus.Step;
		Tutorial.Settings.SetPlayerParameter(step);
		status.SetupPanel();

		// Parked at the standby position, as a child of this object, until a drag target is
		// highlighted.
		DragEnterMarkerObj = Instantiate(dragEnterMarker) as GameObject;
		DragEnterMarkerObj.transform.parent = gameObject.transform;
		DragEnterMarkerObj.transform.localPosition = MenuVector.standbyPos;

		SceneLoader.Instance.RequestActiveLevel();

		isBusy = false;
		isWaitingSeq = true;

		if (step == 3)
		{
			yield return StartCoroutine(SeqMissionSelectFirst());
		}
		else if (step == 6)
		{
			yield return StartCoroutine(SeqSetTeamFormation());
		}
		else if (step == 7)
		{
			yield return StartCoroutine(SeqSynthesisMonster());
		}
		else if (step == 8)
		{
			yield return StartCoroutine(SeqMissionSelectSecond());
		}
		else if (step == 10)
		{
			yield return StartCoroutine(SeqPlayGacha());
		}
		else if (step == 11)
		{
			yield return StartCoroutine(SeqClosing());
		}
	}

	private void Update()
	{

	}

	private void OnButton()
	{
		// The waiting check comes first, so presses during a sequence do not set isBusy.
		if (isWaitingSeq)
		{
			return;
		}

		if (isBusy)
		{
			return;
		}

		isBusy = true;

		StartCoroutine(NotifyAndSceneChange());
	}

	private IEnumerator NotifyAndSceneChange()
	{
		// The step advances only after WaitNotify has finished.
		yield return StartCoroutine(WaitNotify());

		// 次のステップへ行く.
		TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
	}

	// ミッション選択その１.
	private IEnumerator SeqMissionSelectFirst()
	{
		yield return new WaitForSeconds(DELAY_PRE_MISSION_ITEM_SLIDE_IN);

		yield return StartCoroutine(missionSelectMenu.SetupFirst());

		// The list button is not clickable during the opening dialogue; it is enabled only after
		// the arrow points at it.
		missionSelectMenu.ButtonCollider = false;
		isMenuBusy = true;

		missionPanel.BringIn();

		yield return new WaitForSeconds(1.0f);

		// Local flag that hides the field of the same name. Only the OnClose lambdas below clear
		// it, so the field that OnButton checks is left alone.
		bool isBusy = true;

		TutorialSeqBase seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqMissionSelectPrev));
		seq.OnClose += () => { isBusy = false; };
		do
		{
			yield return null;
		}
		while (isBusy);

		// Create pointer.
		CreateArrow(MISSION_START_BUTTON_POSITION, Quaternion.identity);
		missionSelectMenu.ButtonCollider = true;

		// Waits for OnMissionSelectButton, which dismisses the mission panel and clears
		// isMenuBusy.
		do
		{
			yield return null;
		}
		while (isMenuBusy);

		DestroyArrowAll();

		// Input stays locked while the friend panel slides in and the second dialogue plays, and
		// is unlocked just before the ally arrow appears.
		InputBlocker.Instance.ColliderLock("Tutorial");

		friendSelectMenu.Setup();
		friendSelectMenu.ButtonCollider = false;
		isWaitingSeq = true;

		friendPanel.BringIn();

		yield return new WaitForSeconds(1.0f);

		// The same local is reused for the second dialogue, and a new OnClose lambda is attached
		// to the new sequence.
		isBusy = true;

		seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqMissionSelect));
		seq.OnClose += () => { isBusy = false; };
		do
		{
			yield return null;
		}
		while (isBusy);
		InputBlocker.Instance.ColliderUnlock("Tutorial");

		// Create pointer.
		CreateArrow(ALLY_SELECT_BUTTON_POSITION, Quaternion.identity);
		// The sequence ends here without advancing; the step moves on later through
		// OnFriendSelectButton, then OnButton, then NotifyAndSceneChange.
		friendSelectMenu.ButtonCollider = true;
	}

	// フォーメーションを組む.
	private IEnumerator SeqSetTeamFormation()
	{
		// Stays locked until OnPauseSetFormation unlocks it at Cut1.
		InputBlocker.Instance.ColliderLock("Tutorial");

		yield return new WaitForSeconds(1.0f);

		monsterMenu.SetupOnTeamMenu();
		isMenuBusy = true;

		monsterMenuPanel.BringIn();

		yield return new WaitForSeconds(1.0f);

		bool isBusy = true;

		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqSetTeamFormation));

		seq.OnClose += () => { isBusy = false; };
		// The dialogue pauses with a cut id, and OnPauseSetFormation maps each cut to arrows and
		// input unlocking.
		seq.OnPause += OnPauseSetFormation;

		// Two waits in a row: first the dialogue must close, then OnTeamButton must have cleared
		// isMenuBusy. If the flag is already clear, the second loop still yields one frame.
		do
		{
			yield return null;
		}
		while (isBusy);

		do
		{
			yield return null;
		}
		while (isMenuBusy);

		TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
	}

	// 強化合成をする.
	private IEnumerator SeqSynthesisMonster()
	{
		// Same shape as SeqSetTeamFormation, but with the synthesis menu, a different dialogue and
		// OnPauseSynthesis.
		InputBlocker.Instance.ColliderLock("Tutorial");

		yield return new WaitForSeconds(1.0f);

		monsterMenu.SetupOnSynthesisMenu();
		isMenuBusy = true;

		monsterMenuPanel.BringIn();

		yield return new WaitForSeconds(1.0f);

		bool isBusy = true;

		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqSynthesis));

		seq.OnClose += () => { isBusy = false; };
		seq.OnPause += OnPauseSynthesis;

		do
		{
			yield return null;
		}
		while (isBusy);

		do
		{
			yield return null;
		}
		while (isMenuBusy);

		TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
	}

	// ミッション選択その２. ミッション選択その１から２へつづく会話.
	private IEnumerator SeqMissionSelectSecond()
	{
		// Unlike the first run there is no dialogue and the list button is not disabled; the arrow
		// appears a second after the panel.
		yield return new WaitForSeconds(DELAY_PRE_MISSION_ITEM_SLIDE_IN);

		yield return StartCoroutine(missionSelectMenu.SetupSecond());
		isMenuBusy = true;

		missionPanel.BringIn();

		yield return new WaitForSeconds(1.0f);

		CreateArrow(MISSION_START_BUTTON_POSITION, Quaternion.identity);

		do
		{
			yield return null;
		}
		while (isMenuBusy);

		DestroyArrowAll();
		// The mission list item is released before the friend panel is set up.
		missionSelectMenu.Release();

		friendSelectMenu.Setup();

		isWaitingSeq = true;
		friendPanel.BringIn();

		yield return new WaitForSeconds(1.0f);

		// As in the first run, the step advances through OnFriendSelectButton.
		CreateArrow(ALLY_SELECT_BUTTON_POSITION, Quaternion.identity);
	}

	// ガチャを引く.
	private IEnumerator SeqPlayGacha()
	{
		yield return new WaitForSeconds(1.5f);

		bool isBusy = true;

		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqGacha));

		seq.OnClose += () => { isBusy = false; };

		do
		{
			yield return null;
		}
		while (isBusy);

		isMenuBusy = true;
		// The gacha panel is shown by moving it to the origin rather than through BringIn.
		gachaPanel.transform.localPosition = Vector3.zero;

		// mons must hold at least one entry. The first entry's id is stored and saved before the
		// gacha animation plays.
		List<MessageMonsterInfo> mons = Tutorial.Settings.GetGachaMonsters(Observer.TutorialStatus.PartnerMonsterId);
		Observer.TutorialStatus.GachaMonsterId = mons[0].MonsterId;
		Observer.TutorialStatus.Save();

		gachaEvent.Setup(2, mons, null, true);
		// Here the gacha close callback clears isMenuBusy, the job the button handlers do in the
		// other sequences.
		gachaEvent.AddCloseCallback(() => { isMenuBusy = false; });
		do
		{
			yield return null;
		}
		while (isMenuBusy);

		TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
	}

	// 終了.
	private IEnumerator SeqClosing()
	{
		// The shortcut menu is parked and the status panel dismissed before the closing dialogue.
		shortcutMenu.transform.localPosition = MenuVector.standbyPos;
		statusPanel.Dismiss();

		yield return new WaitForSeconds(1.5f);

		bool isBusy = true;

		var seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqClosing));

		seq.OnClose += () => { isBusy = false; };
		do
		{
			yield return null;
		}
		while (isBusy);

		TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
	}

	public void OnMissionSelectButton()
	{
		// Releases the isMenuBusy wait in both mission-selection sequences.
		missionPanel.Dismiss();
		isMenuBusy = false;
	}

	public void OnFriendSelectButton()
	{
		// Must be cleared first, or OnButton would return at once.
		isWaitingSeq = false;
		OnButton();
	}

	/// <summary>
	/// Swaps the monster menu for the team menu and resumes the paused dialogue. Clearing
	/// isMenuBusy lets SeqSetTeamFormation finish once the dialogue closes.
	/// </summary>
	public void OnTeamButton()
	{
		monsterMenuPanel.Dismiss();

		DestroyArrowAll();

		statusPanel.Dismiss();

		monsterTeamMenu.Setup();
		monsterTeamMenu.SetupTeamMonsters();
		monsterTeamMenu.SetupReserveMonster();

		monsterTeamMenuPanel.BringIn();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
		isMenuBusy = false;
	}

	public void OnSetTeamFormation()
	{
		DestroyArrowAll();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
	}

	public void OnSetLeaderButton()
	{
		// Cancels any arrow still pending in WaitForArrow.
		dontCreateArrow = true;
		DestroyArrowAll();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
	}

	/// <summary>
	/// Clears the cancel flag and then schedules an arrow at pos. If OnSetLeaderButton or
	/// OnCloseFusionDialog runs within 0.8 s, no arrow is drawn.
	/// </summary>
	public void OnOpenMonsterDetail(Vector3 pos)
	{
		DestroyArrowAll();

		dontCreateArrow = false;
		StartCoroutine(WaitForArrow(pos));
	}

	private IEnumerator WaitForArrow(Vector3 pos)
	{
		yield return new WaitForSeconds(0.8f);
		if (!dontCreateArrow)
		{
			CreateArrow(pos, Quaternion.identity);
		}
		// Reset after every check, so a cancel applies only to the arrow already scheduled.
		dontCreateArrow = false;
	}

	/// <summary>
	/// Synthesis counterpart of OnTeamButton; it clears isMenuBusy for SeqSynthesisMonster.
	/// </summary>
	public void OnSynthesisButton()
	{
		monsterMenuPanel.Dismiss();

		DestroyArrowAll();

		statusPanel.Dismiss();

		monsterSynthesisMenu.Setup();
		monsterSynthesisMenu.SetupReserveMonster();

		monsterSynthesisMenuPanel.BringIn();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
		isMenuBusy = false;
	}

	public void OnSetSynthesisTarget()
	{
		DestroyArrowAll();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
	}

	public void OnSetSynthesisMaterial()
	{
		DestroyArrowAll();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
	}

	/// <summary>
	/// Only removes arrows and does not resume the dialogue.
	/// </summary>
	public void OnFusionEnd()
	{
		DestroyArrowAll();
	}

	public void OnCloseFusionDialog()
	{
		dontCreateArrow = true;
		DestroyArrowAll();

		// IDLEに戻す
		Tutorial.Sequence.Resume();
	}

	/// <summary>
	/// Cuts not listed do nothing. Cut1 and Cut3 also unlock the input locked by
	/// SeqSetTeamFormation, and Cut2 adds a moving arrow without removing the Cut1 arrow.
	/// </summary>
	private void OnPauseSetFormation(int cut)
	{
		if (cut == TutorialSeqSetTeamFormation.Cut1)
		{
			CreateArrow(new Vector3(-156, 39.0f, -6.0f), Quaternion.identity);
			InputBlocker.Instance.ColliderUnlock("Tutorial");
		}
		else if (cut == TutorialSeqSetTeamFormation.Cut2)
		{
			CreateArrowMoveForward(new Vector3(-196.0f, 14.0f, -6.0f), Quaternion.Euler(0, 0, 136));
		}
		else if (cut == TutorialSeqSetTeamFormation.Cut3)
		{
			DestroyArrowAll();
			CreateArrow(new Vector3(0.0f, 298.0f, -6.0f), Quaternion.identity);
			InputBlocker.Instance.ColliderUnlock("Tutorial");
		}
		else if (cut == TutorialSeqSetTeamFormation.Cut4)
		{
			DestroyArrowAll();
		}
	}

	/// <summary>
	/// Each cut enables one more control before drawing its arrow: Cut2 target dragging, Cut3
	/// material dragging, Cut4 the synthesis button. Cut1 unlocks input, and Cut5 only clears the
	/// arrows.
	/// </summary>
	private void OnPauseSynthesis(int cut)
	{
		if (cut == TutorialSeqSynthesis.Cut1)
		{
			CreateArrow(new Vector3(-156, -100.0f, -6.0f), Quaternion.identity);
			InputBlocker.Instance.ColliderUnlock("Tutorial");
		}
		else if (cut == TutorialSeqSynthesis.Cut2)
		{
			monsterSynthesisMenu.SynthesisTargetDraggable0n();
			CreateArrowMoveForward(new Vector3(-193.0f, 92.0f, -6.0f), Quaternion.Euler(0, 0, 160));
		}
		else if (cut == TutorialSeqSynthesis.Cut3)
		{
			monsterSynthesisMenu.SynthesisMaterialDraggable0n();
			DestroyArrowAll();
			CreateArrowMoveForward(new Vector3(50.0f, 49.5f, -6.0f), Quaternion.Euler(0, 0, 242));
		}
		else if (cut == TutorialSeqSynthesis.Cut4)
		{
			monsterSynthesisMenu.SynthesisButtonEnabled();
			DestroyArrowAll();
			CreateArrow(new Vector3(228.0f, 320.0f, -6.0f), Quaternion.Euler(0, 0, 180));
		}
		else if (cut == TutorialSeqSynthesis.Cut5)
		{
			DestroyArrowAll();
		}
	}

	/// <summary>
	/// Needs Start to have created DragEnterMarkerObj; the animation plays only if the marker has
	/// an Animation component.
	/// </summary>
	public void SetDragEnterMarker(Vector3 pos)
	{
		DragEnterMarkerObj.transform.localPosition = pos;
		Animation anim = DragEnterMarkerObj.GetComponent<Animation>();
		if (anim != null)
		{
			anim.Play();
		}
	}

	/// <summary>
	/// Reverses SetDragEnterMarker: parks the marker and stops its animation if it has one.
	/// </summary>
	public void ResetDragEnterMarker()
	{
		DragEnterMarkerObj.transform.localPosition = MenuVector.standbyPos;
		Animation anim = DragEnterMarkerObj.GetComponent<Animation>();
		if (anim != null)
		{
			anim.Stop();
		}
	}

}
