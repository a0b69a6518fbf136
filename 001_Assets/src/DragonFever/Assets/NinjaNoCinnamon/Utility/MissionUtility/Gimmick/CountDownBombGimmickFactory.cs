using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// カウントダウンギミック作成工場
/// </summary>
public class CountDownBombGimmickFactory
{
	/// <summary>
	/// テスト作成
	/// </summary>
	/// <param name="gimmickId">ギミックID</param>
	/// <param name="count">カウント</param>
	/// <param name="bombType">ボムの種類</param>
	/// <param name="bombValue">効果値</param>
	/// <param name="bombSub">効果値サブ</param>
	/// <returns>ギミック結果</returns>
	public static AbstractGimmick TestCreate(int gimmickId, int count, 
		int bombType, int bombValue, int bombSub)
	{
		CountDownBombGimmick cdg = new CountDownBombGimmick ();
		cdg.MaxCount = count;
		// The countdown starts full.
		cdg.Count = cdg.MaxCount;
		cdg.BombType = bombType;
		cdg.BombValue = bombValue;
		cdg.BombValueSub = bombSub;
		return cdg;
	}

	/// <summary>
	/// 作成
	/// </summary>
	/// <param name="g">ギミック情報</param>
	/// <returns>ギミック結果</returns>
	public static AbstractGimmick Create(MessageGimmickInfo g)
	{
		if (g == null)
			return null;
		// At least four values are required, and any extra values are ignored.
		if (g.Value.Count < 4)
			return null;
		CountDownBombGimmick cdg = new CountDownBombGimmick ();
		// The value order is count, bomb type, sub value, then bomb value. Sub comes before value
		// here.
		cdg.MaxCount = g.Value [0];
		cdg.Count = cdg.MaxCount;
		cdg.BombType = g.Value [1];
		cdg.BombValueSub = g.Value [2];
		cdg.BombValue = g.Value [3];
		return cdg;
	}
}
