namespace SRPG
{
	/// <summary>
	/// 引継ぎ状態 (MessageGetSwitchStatusResponse.Status)
	/// </summary>
	public static class SwitchStatus
	{
		public enum Enum
		{
			Password = 1,	// 引継ぎパスワード登録済み (0: 未登録)
		}
	}
}
