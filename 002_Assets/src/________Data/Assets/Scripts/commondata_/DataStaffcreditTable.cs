public class DataStaffcreditRow
{
    public int show_index;
    public int monster_data_id;
    public string part;
    public string name;
    public float x;
    public float y;
    public float z;

    public DataStaffcreditRow(
        int show_index,
        int monster_data_id,
        string part,
        string name,
        float x,
        float y,
        float z)
    {
        this.show_index = show_index;
        this.monster_data_id = monster_data_id;
        this.part = part;
        this.name = name;
        this.x = x;
        this.y = y;
        this.z = z;
    }

}
public class DataStaffcreditTable
{
    public static DataStaffcreditRow[] Data { get; private set; }
    public static void CreateTable()
    {
        if (Data != null && Data.Length > 0) return;

        Data = new DataStaffcreditRow[]
        {
            new DataStaffcreditRow(1, 1001, "Producer", "Kenji Sato", -150f, 60f, 0f),
            new DataStaffcreditRow(1, 2001, "Director", "Yuki Tanaka", 150f, 60f, 0f),
            new DataStaffcreditRow(2, 3015, "Programmer", "Hiroshi Suzuki", -150f, 60f, 0f),
            new DataStaffcreditRow(2, 5002, "Designer", "Aya Takahashi", 150f, 60f, 0f),
            new DataStaffcreditRow(3, 6019, "Sound", "Daisuke Ito", 0f, 60f, 0f),
        };
    }
}
