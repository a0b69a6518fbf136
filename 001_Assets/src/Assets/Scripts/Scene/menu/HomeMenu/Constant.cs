/// <summary>
/// ホーム画面で使う定義値
/// </summary>
public static class Constant
{
	public static class Defined
	{
		/// <summary>
		/// ティッカーを取得する画面 (TickerMessage: 1はホーム、それ以外はガチャ)
		/// </summary>
		public enum TickerScreenID
		{
			Home = 1,
			Gacha = 2,
		}
	}
}
