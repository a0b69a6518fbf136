public class DataSpecialEffectRow
{
	public string	label;
	public int	effect_type;

	public DataSpecialEffectRow(
				string	label			,
				int	effect_type
		)
	{
		this.label			= label;
		this.effect_type	= effect_type;
	}
}
