/// <summary>
/// クライアントだけが持つお知らせフラグ(MessageGetStatusResponse.Flags のビット番号、ConstStatusFlag の後ろ).
/// </summary>
public static class ClientDataType
{
	public const int CDT_MAGICAL_INFO_AVAIL = ConstStatusFlag.MAX;	// 魔法召喚の案内あり(魔法召喚を引くと落とす)
}
