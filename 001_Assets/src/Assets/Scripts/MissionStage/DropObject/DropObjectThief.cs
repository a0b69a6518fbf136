/// <summary>
/// ステージのドロップオブジェクトを盗むもの（盗んだら true）
/// </summary>
public interface DropObjectThief
{
	bool Thief(AbstractDropObject obj);
}
