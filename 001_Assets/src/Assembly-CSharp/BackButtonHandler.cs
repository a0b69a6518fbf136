/// <summary>
/// 戻るボタン（Androidのバックキー）を受け取るもの。
/// ResidentModule が積んだ最後のハンドラに渡す。
/// </summary>
public interface BackButtonHandler
{
    void OnBackButton();
}
