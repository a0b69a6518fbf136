public class DataSpecialEffectConditionRow
{
	public string	label;
	public int	condition_type;

	public DataSpecialEffectConditionRow(
				string	label			,
				int	condition_type
		)
	{
		this.label			= label;
		this.condition_type	= condition_type;
	}
}
