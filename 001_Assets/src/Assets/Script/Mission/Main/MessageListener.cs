/// <summary>
/// MissionMessage を受け取るもの（スキル、ギミック、モンスターのステート）
/// </summary>
public interface MessageListener
{
	void OnMessage(MissionMessage type, object msg);
}
