/// <summary>
/// 時間で回復するリソースの種別 (action_resource_type)
/// </summary>
public enum ActionResourceType
{
	Stamina = 1,	// スタミナ
	Guts = 2,		// ガッツ
}
