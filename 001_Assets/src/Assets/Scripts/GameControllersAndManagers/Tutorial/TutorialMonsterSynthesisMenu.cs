/*
 * Runs the tutorial's scripted synthesis screen, where every count and preview label is fixed text
 * rather than computed. Start builds five reserve icons once. Setup locks the screen, and
 * SetupReserveMonster fills those icons. The public Draggable0n, DragDropSynthesis and
 * SynthesisButtonEnabled methods each unlock or apply a single player action, and each drop is
 * reported to missionMenu. OnButton starts the fusion through FusionMenu, which calls
 * CallbackAfterFusion to redraw the target icon, open the detail dialog and reset the progress
 * bars.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialMonsterSynthesisMenu  : MonoBehaviour
{
	public SpriteText monsterNumText;
	public SpriteText pageNumText;
	public SpriteText myCoinText;
	public SpriteText needCoinText;
	public SpriteText needCoinLabel;
	public SpriteText sortNameText;
	public SpriteText expPreviewText;
	public GameObject targetPos;
	public GameObject[] teamPos;
	public GameObject[] reservePos;
	public UIProgressBar progressBarNow;
	public UIProgressBar progressBarNew;
	public UIButton[] pageButton;
	public UIButton synthesisButton;
	public UIPanel warningCoin;
	public UIButton[] invalidButton;

	/// <summary>
	/// Set on the first accepted tap of OnButton and not cleared anywhere in this class, so later
	/// taps cannot start a second fusion.
	/// </summary>
	private bool isBusy;

	public TutorialMissionMenu missionMenu;
	public Object iconButton;

	private List<GameObject> button;
	private GameObject draggableButton;

	private void Start()
	{
		needCoinLabel.Text = StaticMessage.GetMessage("$_NEED");

		// Exactly five icons are made, one under each of reservePos[0..4], so reservePos needs at
		// least five entries; SetupReserveMonster reuses these icons by index.
		button = new List<GameObject>();
		for (int i = 0; i < 5; i++) {
			GameObject obj = Instantiate(iconButton) as GameObject;
			obj.transform.parent = reservePos[i].transform;
			obj.transform.localPosition = MenuVector.localPos;
			button.Add(obj);
		}

		isBusy = false;
	}

	private void Update()
	{
	}

	public void Setup()
	{
		// Scaling to zero hides the low-coin warning without deactivating its object.
		warningCoin.transform.localScale = Vector3.zero;
		synthesisButton.controlIsEnabled = false;
		foreach (UIButton b in invalidButton) {
			// Only the colliders are turned off, so these buttons stay visible but ignore touches.
			b.collider.enabled = false;
		}
		SetupText();
	}

	public void SetupReserveMonster()
	{
		List<MonsterInfo> info = Tutorial.Settings.MyMonsterOnSynthesisMenu;
		int m = 0;
		// m indexes the five pre-built icons, so a list with more than five monsters would make
		// button[m] throw.
		foreach (MonsterInfo i in info) {
			GameObject obj = button[m];
			if (obj != null) {
				obj.SetActive(true);
				obj.transform.parent = reservePos[m].transform;
				obj.transform.localPosition = MenuVector.localPos;
				MonsterIconButton b = obj.GetComponentInChildren<MonsterIconButton>();
				b.SetupImages(i);
				// Clearing the callback and turning off dragging keeps every icon inert until a
				// Draggable0n method unlocks one of them.
				b.buttonCallback = null;
				b.SetDraggable(false);
			}
			m++;
		}
	}

	public void DragDropSynthesisTarget()
	{
		this.missionMenu.OnSetSynthesisTarget();

		// Locks the dropped icon in place so it cannot be dragged out of the target slot again.
		MonsterIconButton b = MonsterMenuUtility.GetMonsterIconButton(targetPos);
		b.SetDraggable(false);
		expPreviewText.Text = "0/20";
	}

	public void DragDropSynthesisMaterial()
	{
		this.missionMenu.OnSetSynthesisMaterial();

		MonsterIconButton b = MonsterMenuUtility.GetMonsterIconButton(teamPos[0]);
		b.SetDraggable(false);
		expPreviewText.Text = "45/20";
		// Animates the preview bar from its current value up to 1.
		this.StartCoroutine(ProgressBarUtility.Animator(progressBarNew, progressBarNew.Value, 1f));
	}

	public void SynthesisTargetDraggable0n()
	{
		// Only the icon under reservePos[0] becomes draggable here, and only the one under
		// reservePos[3] in the next method, so the player has no other choice.
		MonsterIconButton b = MonsterMenuUtility.GetMonsterIconButton(reservePos[0]);
		b.SetDraggable(true);
	}

	public void SynthesisMaterialDraggable0n()
	{
		MonsterIconButton b = MonsterMenuUtility.GetMonsterIconButton(reservePos[3]);
		b.SetDraggable(true);
	}

	public void SynthesisButtonEnabled()
	{
		synthesisButton.controlIsEnabled = true;
	}

	public void OnButton()
	{
		MonsterIconButton b = MonsterMenuUtility.GetMonsterIconButton(targetPos);
		// Nothing has been dropped on the target slot yet, so there is nothing to fuse.
		if (b == null) {
			return;
		}

		if (isBusy) {
			return;
		}
		isBusy = true;

		List<int> list = new List<int>();
		// The empty list from the line above is discarded; the ids come from the monsters
		// currently under teamPos.
		list = MonsterMenuUtility.GetMonsterIdList(teamPos);

		MessageMonsterInfo extraMonsterInfo = new MessageMonsterInfo(0, b.MyMonsterInfo.Id, 3, 45, 1, 0, b.MyMonsterInfo.LeaderSkillId, b.MyMonsterInfo.LeaderSkillEffect, 0);
		// The fusion runs as a coroutine and reports its result through CallbackAfterFusion.
		this.StartCoroutine(FusionMenu.Instance.OpenSynthesis(list, extraMonsterInfo, b.MyMonsterInfo, 1, false, CallbackAfterFusion));

		MonsterIconButton mi0 = MonsterMenuUtility.GetMonsterIconButton(teamPos[0]);
		// The material icon is hidden at once, while the fusion coroutine is still running.
		mi0.gameObject.SetActive(false);
	}

	public void CallbackAfterFusion(MessageMonsterInfo newinfo)
	{
		MonsterIconButton b = MonsterMenuUtility.GetMonsterIconButton(targetPos);
		// The icon info is marked as leader and team member before SetupImages and
		// SetupLeaderImage use it.
		MonsterInfo monster = new MonsterInfo(newinfo);
		monster.Leader = true;
		monster.TeamMember = true;
		b.SetupImages(monster);
		b.SetupLeaderImage();

		this.missionMenu.OnFusionEnd();

		// Moves the monster count from 5/20 to 4/20.
		UpdateText();

		MonsterInfo oldinfo = new MonsterInfo(newinfo);
		MonsterInfo newinfo2 = b.MyMonsterInfo;
		// The dialog shows this second copy after Update, while prevParam takes attack and HP from
		// the icon's info, with level and skill level fixed at 1.
		oldinfo.Update();

		MonsterDetailDialog.PreviousParameter prevParam = new MonsterDetailDialog.PreviousParameter();
		prevParam.AttackPt = newinfo2.GetAttackPoint();
		prevParam.HpMax = newinfo2.GetHPMax();
		prevParam.Level = 1;
		prevParam.skillLevel = 1;

		MonsterDetailDialog.ResponseParameter param = new MonsterDetailDialog.ResponseParameter();
		param.Button = MonsterDetailDialog.ButtonType.Close;
		param.Dialog = MonsterDetailDialog.DialogType.Monster;
		param.MyMonsterInfo = oldinfo;
		param.CloseButtonCallback = () => {
			this.missionMenu.OnCloseFusionDialog();
		};
		MonsterDetailDialog.Instance.ShowDialog(param, prevParam, 2);

		this.missionMenu.OnOpenMonsterDetail(new Vector3(7f, -330f, -7f));

		expPreviewText.Text = "5/30";
		progressBarNew.Value = 0f;
		// 5f/30f is about 0.167, which matches the "5/30" label set just above.
		progressBarNow.Value = 5f/30f;
	}

	private void SetupText()
	{
		myCoinText.Text = Observer.TutorialStatus.GoldCoin.ToString("#,0");
		needCoinText.Text = "0";
		monsterNumText.Text = "5/20";
		pageNumText.Text = "1/1";
		expPreviewText.Text = string.Empty;
	}

	private void UpdateText()
	{
		monsterNumText.Text = "4/20";
	}
}
