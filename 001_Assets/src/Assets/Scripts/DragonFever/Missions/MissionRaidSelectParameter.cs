/// <summary>
/// Holds one AggressiveAttack flag, set by the constructor and changeable afterwards.
/// </summary>
public class MissionRaidSelectParameter
{
	public MissionRaidSelectParameter(bool aggressive)
	{
		AggressiveAttack = aggressive;
	}
	public bool AggressiveAttack { get; set; }
}
