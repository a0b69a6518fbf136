/// <summary>
/// デバッグメニューのログ表示に出す最後のエラー
/// </summary>
public static class DebugLogger
{
	public static string LastError { get; set; }
}
