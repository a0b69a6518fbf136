namespace Dorbetor.PELRILIO.DragonFever.Protocol.Constants
{
	/// <summary>
	/// ガイド画像の種別 (MessageGuideImageInfo.GuideType)
	/// </summary>
	public static class GuideType
	{
		public const int GT_MIRACLE_SUMMON = 14;	// ミラクル召喚 (ガチャ画面に出す)
	}
}
