/// <summary>
/// ギミック基底クラス
/// </summary>
public abstract class AbstractGimmick : MessageListener
{
	/// <summary>
	/// ギミックID
	/// </summary>
	public int GimmickId;

	/// <summary>
	/// メッセージを受け取った
	/// </summary>
	/// <param name="type">メッセージ種類</param>
	/// <param name="msg">メッセージ</param>
	public abstract void OnMessage(MissionMessage type, object msg);

	/// <summary>
	/// ポーズ中かどうか
	/// </summary>
	/// <param name="pause">ポーズ中かどうか</param>
	public abstract void SetPause(bool pause);
}
