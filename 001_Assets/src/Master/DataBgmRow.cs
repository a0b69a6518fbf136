public class DataBgmRow
{
	public int	id;

	public DataBgmRow(
				int	id				,
				string	name			,
				string	file_name
		)
	{
		this.id				= id;
	}
}
