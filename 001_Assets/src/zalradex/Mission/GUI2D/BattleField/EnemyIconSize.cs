/// <summary>
/// 敵アイコンの大きさ（画像名 enemy_s_ / enemy_m_ / enemy_l_）
/// </summary>
public enum EnemyIconSize
{
	S,
	M,
	L,
}
