/*
 * Shows one mission entry in a list and reacts to taps on it. Setup copies the mission's name,
 * round, stamina cost, best time and coin bonus into the labels. It then fills monsterImageStatus
 * with jewels and obtained monsters, draws the four stamp slots and the bonus slot, and calls
 * base.Setup. Taps on the image are turned into the nearest monster slot, using that same status
 * list, and open a detail dialog. isBusy blocks further taps until the dialog closes. The start
 * button uses the stamina cost that Setup or SetupToTimeOver stored.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class MissionListItem : BaseMissionListItem
{
	private const int StatusNothing = 0;
	private const int StatusBlueJewel = 1;
	private const int StatusRedJewel = 2;
	private const int StatusMonster = 3;
	private const int TotalStamp = 4;	// 宝石・獲得モンスターの枠の数(最後の枠はボーナスモンスター)
	public SpriteText missionName;
	public SpriteText roundNum;
	public SpriteText needStamina;
	public SpriteText bestTime;
	public SpriteText bestGc;
	public GameObject bonusBlackPanel;
	public SimpleAtlasSprite[] jewelImage;
	public SimpleSprite[] monsterImage;
	public SpriteText[] monsterSkillName;
	public SpriteText[] monsterText;
	public BoxCollider[] buttonCollider;
	private DateTime limitDateTime;
	private bool isTimeOver;
	/// <summary>
	/// One entry per slot: indices 0 to 3 are the stamp slots, and index 4 (TotalStamp) is the
	/// bonus monster slot.
	/// </summary>
	private List<int> monsterImageStatus = new List<int> { 0, 0, 0, 0, 0 };

	/// <summary>
	/// True from opening a monster detail dialog until its close callback runs; taps are ignored
	/// meanwhile.
	/// </summary>
	private bool isBusy;
	/// <summary>
	/// Stamina cost passed on by OnStartButton; it is the event cost or the normal cost, chosen in
	/// Setup.
	/// </summary>
	private int startStamina;

	public MessageMissionInfo MissionInfo { get; private set; }

	private void Start()
	{
		if (imageButton != null)
		{
			imageButton.AddInputDelegate(OnInputEvent);
		}
	}

	public override void Release()
	{
		// The null check means repeated Release calls reach base.Release only once per Setup.
		if (MissionInfo != null)
		{
			MissionInfo = null;

			base.Release();
		}
	}

	public void Setup(MessageAreaInfo area, MessageMissionInfo info)
	{
		MissionInfo = info;

		missionName.Text = MissionInfo.Name;
		roundNum.Text = MissionInfo.Round.ToString();
		// Event type 3 uses EventStamina; any other area uses the normal Stamina.
		if (area.EventType == 3)
		{
			startStamina = MissionInfo.EventStamina;
		}
		else
		{
			startStamina = MissionInfo.Stamina;
		}
		needStamina.Text = startStamina.ToString();

		if (MissionInfo.ClearTime > 0)
		{
			// ClearTime is in milliseconds. For example, 83456 gives 1 minute, 23 seconds and 456
			// ms, so milli is 45 and the text is "01:23.45".
			TimeSpan t = new TimeSpan(0, 0, 0, 0, MissionInfo.ClearTime);
			int milli = t.Milliseconds / 10;
			string timeText = "{0:d2}:{1:d2}.{2:d2}";
			bestTime.Text = string.Format(timeText, t.Minutes, t.Seconds, milli);
		}
		else
		{
			bestTime.Text = "--:--.--";
		}

		bestGc.Text = CommonUtils.FormatNumber(MissionInfo.ClearBonusCoin);

		bool cleared = MissionInfo.IsCleared > 0;

		if (clearedObj != null)
		{
			if (cleared)
			{
				clearedObj.transform.localScale = Vector3.one;
			}
			else
			{
				clearedObj.transform.localScale = Vector3.zero;
			}
		}

		//クリアミッションは新着を出さない
		if (area.AreaType == ConstMission.TYPE_NORMAL)
		{
			//ミッションクリアした時
			//クリア時にミッションLISTを更新していないので一時的にクリアした時でも新着は出さない
			if (cleared)
			{
				newObj.transform.localScale = Vector3.zero;
			}
			else
			{
				newObj.transform.localScale = Vector3.one;
			}
		}
		else
		{
			newObj.transform.localScale = Vector3.zero;
		}

		// Every slot is reset, because the list is reused when the item is set up again.
		for (int i = 0; i < monsterImageStatus.Count; i++)
		{
			monsterImageStatus[i] = StatusNothing;
		}

		// Jewels are placed only when all of them fit in the five slots, normal gems first, then
		// rare. For example, NormalGem 2 and RareGem 1 gives [1,1,2,0,0].
		if (monsterImageStatus.Count >= info.NormalGem + info.RareGem)
		{
			int index = 0;
			for (int i = 0; i < info.NormalGem; ++i)
			{
				monsterImageStatus[index] = StatusBlueJewel;
                index++;
			}
			for (int i = 0; i < info.RareGem; ++i)
			{
				monsterImageStatus[index] = StatusRedJewel;
                index++;
			}
		}

		// An obtained monster overwrites the slot at its PriorityNo. Entries whose PriorityNo is 5
		// or more are skipped.
		foreach (MessageGetMonsterInfo messageMonsterInfo in MissionInfo.GetMonsters)
		{
            if (messageMonsterInfo.PriorityNo < monsterImageStatus.Count)
            {
                DataMonsterRow monsterData = DataTableUtility.GetMonsterData(messageMonsterInfo.MonsterId);
                SetMonsterImageAndText(messageMonsterInfo.PriorityNo, monsterData, messageMonsterInfo.Level);
                monsterImageStatus[messageMonsterInfo.PriorityNo] = StatusMonster;
            }
		}
	    // Only the four stamp slots are drawn here; slot 4 is handled by SetBonusMonster.
	    for (int i = 0; i < TotalStamp; ++i)
	    {
			switch (monsterImageStatus[i])
			{
			case StatusNothing:
				jewelImage[i].transform.localScale = Vector3.zero;
				monsterImage[i].transform.localScale = Vector3.zero;
				break;
			case StatusBlueJewel:
				jewelImage[i].SetState(StatusBlueJewel);
				jewelImage[i].transform.localScale = Vector3.one;
				monsterImage[i].transform.localScale = Vector3.zero;
				break;
			case StatusRedJewel:
				jewelImage[i].SetState(StatusRedJewel);
				jewelImage[i].transform.localScale = Vector3.one;
				monsterImage[i].transform.localScale = Vector3.zero;
				break;
			case StatusMonster:
				jewelImage[i].transform.localScale = Vector3.zero;
				monsterImage[i].transform.localScale = Vector3.one;
				break;
			}
	    }

        SetBonusMonster();

        // Colliders start disabled and are turned on only by ButtonColliderOn.
        foreach (BoxCollider c in buttonCollider)
        {
            c.enabled = false;
        }

        base.Setup(info.BackgroundImage, info.BossMonsterId, cleared);
	}

    /// <summary>
    /// Status index 4 becomes StatusMonster only when the bonus monster's data is found, and only
    /// then can a tap select it.
    /// </summary>
    protected virtual void SetBonusMonster()
    {
        //ボスモンスターの設定
        DataMonsterRow monsterData = DataTableUtility.GetMonsterData(MissionInfo.BonusMonsterId);
        if (monsterData != null)
        {
            SetMonsterImageAndText(TotalStamp, monsterData, MissionInfo.BonusMonsterLevel);
            monsterImageStatus[TotalStamp] = StatusMonster;
        }
        //黒抜きする必要があるかどうか
        bool isBlack = MissionInfo.NormalGem + MissionInfo.RareGem <= MissionInfo.GetMonsters.Count;
        if (isBlack)
        {
            bonusBlackPanel.transform.localScale = Vector3.zero;
        }
        else
        {
            bonusBlackPanel.transform.localScale = Vector3.one;
        }
    }

    private void SetMonsterImageAndText(int index, DataMonsterRow row, int level)
    {
        if (monsterImage != null)
        {
            // A null row hides that slot's image and leaves its labels unchanged.
            monsterImage[index].gameObject.SetActive(row != null);
            if (row != null)
            {
                monsterImage[index].SetMaterial(ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(row.icon_no));
                monsterImage[index].SetLowerLeftPixel(MonsterMenuUtility.LowerLeftPixel(row.icon_no));
                //ここのｽｷﾙはスキルボール
                if (string.IsNullOrEmpty(row.name_skillball))
                {
                    // The "Lv:#,0" format adds group separators, so level 1234 shows as
                    // "Lv:1,234".
                    monsterText[index].Text = level.ToString("Lv:#,0");
                    monsterSkillName[index].Text = string.Empty;
                }
                else
                {
                    monsterText[index].Text = level.ToString("Lv:#,0");
                    monsterSkillName[index].Text = StaticMessage.GetMessage(row.name_skillball);
                }
                
            }
        }
    }

    /// <summary>
    /// Switches the stored cost back to the normal Stamina, so the start button no longer uses the
    /// event cost.
    /// </summary>
    public void SetupToTimeOver()
	{
		startStamina = MissionInfo.Stamina;
		needStamina.Text = MissionInfo.Stamina.ToString();
	}

    public void ButtonColliderOn()
    {
        foreach (BoxCollider c in buttonCollider)
        {
            c.enabled = true;
        }
    }

	public virtual void OnStartButton()
	{
        // Passes the stored cost, with OpenFriendSelectMenu as the callback.
        RechargeManager.EnsureStamina(startStamina, OpenFriendSelectMenu);
	}

	private void ClickImageButton(Vector3 hitPos)
	{
        if (isBusy)
        {
            return;
        }

        //もっともタッチした位置に近いボスモンスターを探す
        int target = -1;
        float minDist = 999999.0f;
	    // The loop runs through index 4 inclusive, so the bonus slot can be picked as well.
	    for (int i = 0; i <= TotalStamp; i++)
	    {
            //モンスター以外は除外する
	        if (monsterImageStatus[i] != StatusMonster)
	        {
	            continue;
	        }

            //画面上の平面での距離の二乗
            Vector3 diff = monsterImage[i].transform.position - hitPos;
            // Only the x and y distance is compared, squared to avoid a square root.
            float dist = diff.x * diff.x + diff.y * diff.y;
            //ボスとタッチ位置の距離が50以内であれば
            if (2500.0f > dist)
            {
                //ボスとこれまで見てたボスの距離を比較して近ければid変更
                if (minDist > dist)
                {
                    target = i;
                    minDist = dist;
                }
            }
	    }

        if (target < 0)
        {
            //誰もいない
            return;
        }

        //PriorityNoとのお話なので直接MonsterIdは計算できるわけではないので
	    int monsterId = -1;
        int level = 0;
        int myExp = 0;
        int myLimitExp = 0;
        int leaderSkillId = 0;

        //ボスの時 ここに来るまでにonly monsterだよﾝ
        if (target == TotalStamp)
        {
            //使われることの都合上すべてを取得しておく
            DataMonsterRow monsterData = DataTableUtility.GetMonsterData(MissionInfo.BonusMonsterId);
            monsterId = monsterData.id;
            level = MissionInfo.BonusMonsterLevel;
            // Experience is derived from level, rarity and grow type, so the dialog can show the
            // monster as if it had that level.
            myExp = DataTableUtility.GetExp(level, monsterData.rarity, monsterData.grow_type);
            leaderSkillId = monsterData.leader_skill_id;
        }
        else
        {
            foreach (MessageGetMonsterInfo messageMonsterInfo in MissionInfo.GetMonsters)
            {
                //プライオリティナンバー(ﾗﾝｸ)が一致するときにだけ
                if (messageMonsterInfo.PriorityNo == target)
                {
                    DataMonsterRow monsterData = DataTableUtility.GetMonsterData(messageMonsterInfo.MonsterId);
                    monsterId = monsterData.id;
                    level = messageMonsterInfo.Level;
                    myExp = DataTableUtility.GetExp(level, monsterData.rarity, monsterData.grow_type);
                    leaderSkillId = monsterData.leader_skill_id;
                    break;
                }
            }
        }

        //モンスターが見つかってるとき
        if (monsterId != -1)
        {
            //フラグ立ててダイアログチェック始めるぞ
            isBusy = true;
            MonsterDetailDialog.ResponseParameter param = new MonsterDetailDialog.ResponseParameter();
            param.Button = MonsterDetailDialog.ButtonType.Close;
            param.Dialog = MonsterDetailDialog.DialogType.Monster;
            MonsterInfo monsterInfo = new MonsterInfo(new MessageMonsterInfo(0, monsterId, level, myExp, 1, 0, leaderSkillId, myLimitExp, 0));
            monsterInfo.Update();
            param.MyMonsterInfo = monsterInfo;
            // The only place isBusy is cleared, so taps stay blocked until the dialog's close
            // button is used.
            param.CloseButtonCallback = () =>
            {
                isBusy = false;
            };
            MonsterDetailDialog.Instance.ShowDialog(param);
        }
	}

    private void OpenFriendSelectMenu()
    {
        // Stores the mission under SelectNormalMission before requesting the MissionFriend menu.
        MissionUtils.SetSelectedMission(ParamBank.Key.SelectNormalMission, MissionInfo);
        
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionFriend);
    }
    private void OnInputEvent(ref POINTER_INFO ptr)
    {
        // Only tap events pass; the isBusy check is repeated in ClickImageButton.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP
            || isBusy)
        {
            return;
        }
        ClickImageButton(ptr.hitInfo.point);
    }
}
