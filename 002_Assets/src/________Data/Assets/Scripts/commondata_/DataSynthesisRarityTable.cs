/// <summary>
/// Keeps fourteen synthesis rarity rows in a static array that CreateTable builds on first call;
/// each row's id equals its rarity and pairs it with an exp_rate.
/// </summary>
public class DataSynthesisRarityRow
{
    public int id;
    public int rarity;
    public int exp_rate;

    public DataSynthesisRarityRow(
        int id,
        int rarity,
        int exp_rate)
    {
        this.id = id;
        this.rarity = rarity;
        this.exp_rate = exp_rate;
    }

}
public class DataSynthesisRarityTable
{
    public static DataSynthesisRarityRow[] Data { get; private set; }
    public static void CreateTable()
    {
        // A non-empty array is kept as is, so repeat calls rebuild nothing; a null or empty one is
        // replaced.
        if (Data != null && Data.Length > 0) return;

        // Rates rise 100, 105, 110, 120 for rarities 1 to 4, then by 50 from 200 at rarity 5 to
        // 650 at rarity 14.
        Data = new DataSynthesisRarityRow[]
        {
            new DataSynthesisRarityRow(1, 1, 100),
            new DataSynthesisRarityRow(2, 2, 105),
            new DataSynthesisRarityRow(3, 3, 110),
            new DataSynthesisRarityRow(4, 4, 120),
            new DataSynthesisRarityRow(5, 5, 200),
            new DataSynthesisRarityRow(6, 6, 250),
            new DataSynthesisRarityRow(7, 7, 300),
            new DataSynthesisRarityRow(8, 8, 350),
            new DataSynthesisRarityRow(9, 9, 400),
            new DataSynthesisRarityRow(10, 10, 450),
            new DataSynthesisRarityRow(11, 11, 500),
            new DataSynthesisRarityRow(12, 12, 550),
            new DataSynthesisRarityRow(13, 13, 600),
            new DataSynthesisRarityRow(14, 14, 650),
        };
    }
}
