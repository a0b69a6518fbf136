/// <summary>
/// SNS 投稿の定義.
/// </summary>
public class SNSPostManager
{
	/// <summary>投稿元(MessageSnsPostRequest の post_type). 1:お知らせ 2:召喚結果 は数値で送られる.</summary>
	public static class POST_SOURCE
	{
		public const int GOHAN_GACHA = 3;	// うちゅう召喚のモンスター一覧
	}
}
