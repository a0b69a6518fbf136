using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ミッションの情報。
/// </summary>
public abstract class MissionInfo {

	protected MissionInfo ()
	{
	}

	/// <summary>
	/// ミッションID
	/// </summary>
	public abstract int ID{get;}

	/// <summary>
	/// ミッション名(ビュー表示名)
	/// </summary>
	public abstract string ViewName{get;}

	/// <summary>
	/// BGMを構成するファイル名に使われる数字
	/// </summary>
	public abstract int BgmID{get;}

	/// <summary>
	/// ボス前のBGMを構成するファイル名に使われる数字
	/// </summary>
	public abstract int BgmIDBoss{get;}

	/// <summary>
	/// バックグラウンドのImageName
	/// </summary>
	public abstract string BackGroundImage{get;}

	/// <summary>
	/// Stageのモデルデータid
	/// </summary>
	public abstract int StageModelID{get;}

	/// <summary>
	/// 配置コイン
	/// </summary>
	public abstract int DispositionCoin{get;}
	
	/// <summary>
	/// 配置スキルボックス
	/// </summary>
	public abstract int DispositionSkillBox{get;}	
	
	// 移動時間(ドロップ出る時と移動時はこの値、ヒット時とかは、GlobalConstant.DropTime.RateNormal)
	public abstract int Speed{get;}

	/// <summary>
	/// エッジ角
	/// </summary>
	public abstract int EdgeAngle{get;}

	/// <summary>
	/// 板の素材
	/// </summary>
	public abstract int PusherMaterial{get;}

	/// <summary>
	/// スタミナ消費
	/// </summary>
	public abstract int Stamina { get; }

	/// <summary>
	/// クリアボーナスのゴールドコイン量。
	/// </summary>
	public abstract int ClearBonusGC { get; }

	/// <summary>
	/// ラウンド情報一覧
	/// </summary>
	public abstract List<MessageRoundInfo> RoundInfoList { get; }

	/// <summary>
	/// 確変チャンスボックスを配置したときのチャンスボックスリスト
	/// </summary>
	public List<MonsterInfo> ChanceBoxMonsterList = new List<MonsterInfo>();
	
	/// <summary>
	/// 生成したゲストモンスター
	/// </summary>
	public List<MonsterInfo> GuestMonsterList = new List<MonsterInfo>();
	
	/// <summary>
	/// 認証キー
	/// </summary>
	public abstract string Certify { get; }

	/// <summary>
	/// ミッションイベントかどうか
	/// </summary>
	public virtual bool IsRaidEvent
    {
        get
		{
			return false;
		}
    }
	/// <summary>
	/// パーティーミッションかどうか
	/// </summary>
	public virtual bool IsPartyEvent
    {
        get
		{
			return false;
		}
    }

	/// <summary>
	/// 対戦ミッションかどうか
	/// </summary>
	public virtual bool IsPvpEvent
    {
        get
		{
			return false;
		}
    }
	
	/// <summary>
	/// 敵のスキルが発動するかどうか
	/// </summary>
	public abstract bool EnemySkillEnabled { get; }
	/// <summary>
	/// 開始する敵の番号
	/// </summary>
	public abstract int StartRoundNo { get; }

	/// <summary>
	/// ダンジョン特別ルール一覧
	/// </summary>
	public abstract List<Dorbetor.PELRILIO.DragonFever.Protocol.MessageSpecialEffectInfo> SpecialRules { get;}
    ///<summary>
    ///ダンジョンギミック一覧
    ///</summary>
    public abstract List<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGimmickInfo> Gimmicks { get;}

	/// <summary>
	/// 確変チャンスボックスを配置したときのチャンスボックスリスト
	/// </summary>
	protected void SetupChanceBoxMonsterList(List<MessageChanceBoxInfo> msg)
	{
		// Appends to ChanceBoxMonsterList with ids 1, 2, 3 in message order. Each subclass
		// constructor calls this once.
		int id = 1;
		foreach(MessageChanceBoxInfo info in msg)
		{
			// Only the monster id and skill level come from the message. The other constructor
			// arguments are fixed.
			MessageMonsterInfo _monster = new MessageMonsterInfo(id++, info.MonsterId, 1, 0, info.SkillLv,0,0,0,0);
			MonsterInfo monster = new MonsterInfo(_monster);
			ChanceBoxMonsterList.Add(monster);
		}
	}

	/// <summary>
    /// ゲストモンスターの生成
	/// ダンジョンのギミックに設定された分を出現させる
	/// ※現在は右側の固定設置ゲストポーンしか実装していない
    /// </summary>
	protected void SetupGuestMonsterList()
	{
		// Gimmicks is virtual and reads subclass fields, so this must run after those fields are
		// assigned. A null or empty list adds no guests; party and raid missions return null.
		if(Gimmicks != null && Gimmicks.Count > 0) {
			for(int i = 0; i < Gimmicks.Count; i++) {
				// Only GimmickType 1 adds a guest. Its id is 101 plus the gimmick's index, so
				// skipped gimmicks leave gaps in the ids.
				var gimmick = Gimmicks[i];

				// ゲストポーン
                if (gimmick.GimmickType == 1)
                {
					// ID基準値100、ゲストモンスターID 99013
					GuestMonsterList.Add(CreateGuestMonsterInfo(
						i + 1 + 100, 99013, 1)
					);
                }
            }
		}
	}

	/// <summary>
	/// モンスターリストの作成
	/// </summary>
	protected static MonsterInfo CreateGuestMonsterInfo(int id, int monsterId, int skillLevel)
	{
		// Level is fixed at 1. Only id, monster id and skill level vary.
		MessageMonsterInfo info = 
			new MessageMonsterInfo(id, monsterId, 1, 0, skillLevel,0,0,0,0);
		return new MonsterInfo(info);
	}
}
