/// <summary>
/// Keeps two synthesis property rows in a static array that CreateTable builds once; each row ties
/// a property type to an exp_rate, and the constants 1 and 2 equal those types, giving rates 120
/// and 100.
/// </summary>
public class DataSynthesisPropertyRow
{
    public int id;
    public int property_type;
    public int exp_rate;

    public DataSynthesisPropertyRow(
        int id,
        int property_type,
        int exp_rate)
    {
        this.id = id;
        this.property_type = property_type;
        this.exp_rate = exp_rate;
    }

}
public class DataSynthesisPropertyTable
{
	public const int PROPERTY_MATCH = 1;
	public const int PROPERTY_NOTMATCH = 2;

    public static DataSynthesisPropertyRow[] Data { get; private set; }
    public static void CreateTable()
    {
        if (Data != null && Data.Length > 0) return;

        Data = new DataSynthesisPropertyRow[]
        {
            new DataSynthesisPropertyRow(1, 1, 120),
            new DataSynthesisPropertyRow(2, 2, 100),
        };
    }
}
