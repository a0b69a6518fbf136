namespace Dorbetor.PELRILIO.DragonFever.Client
{
	/// <summary>
	/// SNS投稿 (MessageSnsPostRequest.PostType) の投稿元
	/// (1: お知らせ, 2: ガチャ は呼び出し側が数値で渡している)
	/// </summary>
	public static class SNSPostManager
	{
		public static class POST_SOURCE
		{
			public const int GOHAN_GACHA = 3;
		}
	}
}
