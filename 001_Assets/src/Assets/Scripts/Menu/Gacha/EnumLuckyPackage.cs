/// <summary>ラッキーパッケージ(MessageGachaInfo.LuckyPackage). 有効なら連続召喚が1回分安くなる.</summary>
public enum EnumLuckyPackage
{
	Enable = 1,
}
