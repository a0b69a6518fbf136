public class DataLessonRow
{
    public int id;
    public string menu_type;

    public DataLessonRow(
        int id,
        string menu_type)
    {
        this.id = id;
        this.menu_type = menu_type;
    }

}
public class DataLessonTable
{
    public static DataLessonRow[] Data { get; private set; }
    public static DataLessonRow[] CreateTable()
    {
        if (Data != null && Data.Length > 0) return Data;

        Data = new DataLessonRow[]
        {
            new DataLessonRow(101, ""),
            new DataLessonRow(201, "MissionSelect"),
            new DataLessonRow(206, "MonsterBook"),
            new DataLessonRow(210, "FriendSearch"),
            new DataLessonRow(211, "Gacha"),
            new DataLessonRow(212, "MonsterSynthesis"),
            new DataLessonRow(213, "MonsterEvolve"),
            new DataLessonRow(215, "FriendGreetingSend"),
            new DataLessonRow(218, "Quiz"),
            new DataLessonRow(219, "SNSConnect"),
            new DataLessonRow(220, "DataMigration"),
        };
        return Data;
    }
}
