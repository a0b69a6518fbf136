/// <summary>
/// アクションリソース種別(MessageActionResourceInfo の action_resource_type).
/// </summary>
public enum ActionResourceType
{
	Stamina = 1,	// スタミナ
	Guts = 2,		// ガッツ
}
