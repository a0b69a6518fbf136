public class DataSynthesisLevelRow
{
    public int id;
    public int material_level;
    public int rate;

    public DataSynthesisLevelRow(
        int id,
        int material_level,
        int rate)
    {
        this.id = id;
        this.material_level = material_level;
        this.rate = rate;
    }

}
