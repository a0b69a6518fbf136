/// <summary>
/// Permits invoking only when a target script and method name are set and the object is active.
/// </summary>
public class RetryButtonClick : ButtonClick
{
    protected override bool IsInvoke()
    {
        if (scriptWithMethodToInvoke != null && !methodToInvoke.Equals(string.Empty)
            && gameObject.activeSelf) //パネルが使用停止中の呼出しを防ぐための必須確認
        {
            return true;
        }
        return false;
    }
}
