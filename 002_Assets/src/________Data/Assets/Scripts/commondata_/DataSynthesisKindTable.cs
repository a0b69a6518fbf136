public class DataSynthesisKindRow
{
    public int id;
    public int kind_type;
    public int rate;

    public DataSynthesisKindRow(
        int id,
        int kind_type,
        int rate)
    {
        this.id = id;
        this.kind_type = kind_type;
        this.rate = rate;
    }

}
public class DataSynthesisKindTable
{
    public static DataSynthesisKindRow[] Data { get; private set; }
    public static void CreateTable()
    {
        if (Data != null && Data.Length > 0) return;

        Data = new DataSynthesisKindRow[]
        {
            new DataSynthesisKindRow(1, 1, 150),
            new DataSynthesisKindRow(2, 2, 100),
        };
    }
}
