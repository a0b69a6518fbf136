using UnityEngine;

/// <summary>
/// ラウンド開始前にフロアへコインとスキルBOXを並べる
/// </summary>
/// <remarks>
/// 配置パターンは 5列 x 4行 = 20マス で1パターン（CoinSetupPattern）、
/// マスの値はそこに積む数。
/// </remarks>
public class CoinSetupper
{
	public const int Columns = 5;
	public const int Rows = 4;
	public const int CellNum = Columns * Rows;
	public const float CellSize = 1.6f;
	public const float CoinHeight = 0.22f;

	/// <summary>フロア中央</summary>
	public static readonly Vector3 center01 = new Vector3(0f, -2.4f, 0f);
	/// <summary>フロア手前</summary>
	public static readonly Vector3 center02 = new Vector3(0f, -2.4f, 3.2f);
	/// <summary>プッシャーの上</summary>
	public static readonly Vector3 centerPusher = new Vector3(0f, -0.8f, -4.8f);

	public void SetupFloor(int[] coinPattern, int[] skillBoxPattern, int patternId)
	{
		this.SetupFloor(coinPattern, patternId, skillBoxPattern, patternId, true);
	}

	public void SetupFloor(int[] coinPattern, int coinPatternId, int[] skillBoxPattern, int skillBoxPatternId, bool delay)
	{
		DropObjectPool pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
		this.Put(pool, coinPattern, coinPatternId, DropObjectType.CoinSilver, delay);
		this.Put(pool, skillBoxPattern, skillBoxPatternId, DropObjectType.SkillBox, delay);
	}

	private void Put(DropObjectPool pool, int[] pattern, int patternId, DropObjectType type, bool delay)
	{
		int count = pattern.Length / CellNum;
		if (count <= 0)
		{
			return;
		}
		int top = (Mathf.Abs(patternId) % count) * CellNum;
		for (int i = 0; i < CellNum; i++)
		{
			Vector3 cell = center01 + new Vector3((i % Columns - Columns / 2) * CellSize, 0f, (i / Columns - (Rows - 1) * 0.5f) * CellSize);
			for (int n = 0; n < pattern[top + i]; n++)
			{
				pool.SetObject(type, cell + new Vector3(0f, n * CoinHeight, 0f), Quaternion.identity, delay, "CoinSetup", false);
			}
		}
	}
}

/// <summary>
/// フロアの配置パターン（1パターン 20マス、ミッション情報の DispositionCoin / DispositionSkillBox で選ぶ）
/// </summary>
public static class CoinSetupPattern
{
	public static readonly int[] PatternCoin = new int[]
	{
		1, 1, 1, 1, 1,
		1, 2, 2, 2, 1,
		1, 2, 3, 2, 1,
		1, 1, 1, 1, 1,

		2, 1, 2, 1, 2,
		1, 2, 1, 2, 1,
		2, 1, 2, 1, 2,
		1, 2, 1, 2, 1,

		3, 2, 1, 2, 3,
		2, 1, 1, 1, 2,
		2, 1, 1, 1, 2,
		3, 2, 1, 2, 3,
	};

	public static readonly int[] PatternSkillBox = new int[]
	{
		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 1, 0, 0,

		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 1, 0, 1, 0,
		0, 0, 0, 0, 0,

		0, 0, 0, 0, 0,
		0, 0, 1, 0, 0,
		0, 0, 0, 0, 0,
		1, 0, 0, 0, 1,
	};

	public static readonly int[] PatternTutorialCoin = new int[]
	{
		1, 1, 1, 1, 1,
		1, 1, 1, 1, 1,
		1, 1, 1, 1, 1,
		1, 1, 1, 1, 1,

		1, 1, 2, 1, 1,
		1, 2, 2, 2, 1,
		1, 1, 2, 1, 1,
		1, 1, 1, 1, 1,

		2, 1, 1, 1, 2,
		1, 2, 2, 2, 1,
		1, 2, 2, 2, 1,
		2, 1, 1, 1, 2,

		2, 2, 2, 2, 2,
		1, 1, 1, 1, 1,
		1, 1, 1, 1, 1,
		2, 2, 2, 2, 2,
	};

	public static readonly int[] PatternTutorialSkillBox = new int[]
	{
		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,

		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 1, 0, 0,

		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 0, 1, 0, 0,
		0, 0, 0, 0, 0,

		0, 0, 0, 0, 0,
		0, 0, 0, 0, 0,
		0, 1, 0, 1, 0,
		0, 0, 1, 0, 0,
	};
}
