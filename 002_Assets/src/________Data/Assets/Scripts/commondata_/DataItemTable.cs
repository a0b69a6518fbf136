public class DataItemRow
{
    public int item_type;
    public string name;
    public string icon_file_name;

    public DataItemRow(
        int item_type,
        string name,
        string icon_file_name)
    {
        this.item_type = item_type;
        this.name = name;
        this.icon_file_name = icon_file_name;
    }

}
public class DataItemTable
{
    public static DataItemRow[] Data { get; private set; }
    public static void CreateTable()
    {
        if (Data != null && Data.Length > 0) return;

        Data = new DataItemRow[]
        {
            new DataItemRow(100, "$_RAINBOW_COIN", "RainbowCoin"),
            new DataItemRow(101, "$_GOLD_COIN", "GoldCoin"),
            new DataItemRow(102, "$_PURPLE_COIN", "PurpleCoin"),
            new DataItemRow(103, "$_FRIENDSHIP_COIN", "FriendshipCoin"),
            new DataItemRow(104, "$_GIFT_COIN", "GiftCoin"),
            new DataItemRow(200, "$_REVIVAL_MEDICINE", "RevivalMedicine"),
            new DataItemRow(201, "$_STAMINA_MEDICINE", "StaminaMedicine"),
            new DataItemRow(202, "$_GUTS_MEDICINE", "GutsMedicine"),
            new DataItemRow(203, "$_GACHA_TICKET", "PremiumTicket"),
            new DataItemRow(205, "$_MIRACLE_GACHA_TICKET", "MiracleTicket"),
            new DataItemRow(206, "$_DELUXE_GACHA_TICKET", "DeluxeTicket"),
        };
    }
}
