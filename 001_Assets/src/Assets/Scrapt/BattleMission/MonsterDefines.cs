/// <summary>
/// モンスターの定義値
/// </summary>
public class MonsterDefines
{
	/// <summary>
	/// 属性（マスタの attribute の値）
	/// </summary>
	public class Attribute
	{
		public const int A_FIRE = 1;	// 火
		public const int A_WATER = 2;	// 水
		public const int A_WOOD = 3;	// 木
		public const int A_LIGHT = 4;	// 光
		public const int A_DARK = 5;	// 闇
		public const int A_NONE = 6;	// 無
	}
}
