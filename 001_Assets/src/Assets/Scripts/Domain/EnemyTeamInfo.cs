/// <summary>
/// 敵チームの情報。
/// </summary>
public class EnemyTeamInfo : AbstractTeamInfo
{
	public EnemyTeamInfo()
	{
	}

	/// <summary>
	/// モンスターの数を取得
	/// </summary>
	/// <returns>The count.</returns>
	public int Count()
	{
		return monsters.Count;
	}
	
	/// <summary>
	/// 指定した番号のモンスターを取得
	/// </summary>
	/// <returns>The monster.</returns>
	/// <param name="i">The index.</param>
	public EnemyMonsterInfo GetMonster(int i)
	{
		// Assumes every member is an EnemyMonsterInfo. Any other type throws InvalidCastException.
		return (EnemyMonsterInfo)monsters[i];
	}

	public override int GetHP()
	{
		// Sum of member HP, including members already at 0. An empty team gives 0.
		int count = 0;
		for(int i = 0; i < monsters.Count; i++)
		{
			count += monsters[i].GetHP();
		}
		
		return count;
	}

	public override void FullHP()
	{
		for(int i = 0; i < monsters.Count; i++)
		{
			monsters[i].FullHP();
		}
	}
	
	/// <summary>
	/// チーム全員のダメージ時コイン排出情報を未使用に戻す
	/// </summary>
	public void ResetCoinOnDamageUsed()
	{
		// Same cast assumption as GetMonster.
		for(int i = 0; i < monsters.Count; i++)
		{
			((EnemyMonsterInfo)monsters[i]).ResetDischargeInfo();
		}
	}
	
}
