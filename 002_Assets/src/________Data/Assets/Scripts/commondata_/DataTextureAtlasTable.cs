/*
 * Maps sprite names to rectangles on one of three atlas textures, so a caller can look a name up
 * and cut that region from the named texture. CreateTable fills a static string-keyed dictionary
 * once; until it runs, Data is null and any lookup through it throws. Each row stores the texture
 * name plus the region's lower-left corner and size in pixels, as the field names state. Entries
 * are grouped by texture: a mission sheet, a gacha sheet and a character image.
 */
using System.Collections.Generic;
public class DataTextureAtlasRow
{
    /// <summary>
    /// Names the atlas image, matched as written; two sheet names carry a .png suffix and the third
    /// does not.
    /// </summary>
    public string texture_name;
    /// <summary>
    /// Corner position of the region in pixels; stored as float though every shown value is whole.
    /// </summary>
    public float lower_left_pixel_x;
    public float lower_left_pixel_y;
    /// <summary>
    /// Width and height of the region in pixels, paired with the corner fields to bound one
    /// rectangle.
    /// </summary>
    public float pixel_dimensions_x;
    public float pixel_dimensions_y;

    public DataTextureAtlasRow(
        string texture_name,
        float lower_left_pixel_x,
        float lower_left_pixel_y,
        float pixel_dimensions_x,
        float pixel_dimensions_y)
    {
        this.texture_name = texture_name;
        this.lower_left_pixel_x = lower_left_pixel_x;
        this.lower_left_pixel_y = lower_left_pixel_y;
        this.pixel_dimensions_x = pixel_dimensions_x;
        this.pixel_dimensions_y = pixel_dimensions_y;
    }

}
public class DataTextureAtlasTable
{
    /// <summary>
    /// Keyed by sprite name with the default string comparer, so lookups are case-sensitive:
    /// DX_gachacount_01 must be asked for with its capitals.
    /// </summary>
    public static Dictionary<string, DataTextureAtlasRow> Data { get; private set; }
    public static void CreateTable()
    {
        // Only a null check guards the build, so once assigned the dictionary is never rebuilt,
        // even if later emptied.
        if (Data != null) return;

        // Filled in a local first and published only at the end, so if any Add throws, Data stays
        // null and the next call starts over.
        Dictionary<string, DataTextureAtlasRow> dic = new Dictionary<string, DataTextureAtlasRow>();
        // Dictionary.Add throws on a repeated key, and all three textures share this one
        // dictionary, so a new sprite name must differ from every name below, whatever its sheet.
        dic.Add("blackout_monster_icon", new DataTextureAtlasRow("MissionCommon.png", 914f, 571f, 110f, 110f));
        dic.Add("bonus_icon", new DataTextureAtlasRow("MissionCommon.png", 917f, 456f, 107f, 43f));
        dic.Add("button_attack", new DataTextureAtlasRow("MissionCommon.png", 652f, 466f, 221f, 60f));
        // Each get button and its blackout form sit one height plus 2 pixels apart on y: 528 + 60
        // + 2 = 590 and 644 + 52 + 2 = 698.
        dic.Add("button_housyu_all_get", new DataTextureAtlasRow("MissionCommon.png", 652f, 644f, 197f, 52f));
        dic.Add("button_housyu_all_get_blackout", new DataTextureAtlasRow("MissionCommon.png", 652f, 698f, 197f, 52f));
        dic.Add("button_housyu_get", new DataTextureAtlasRow("MissionCommon.png", 652f, 528f, 221f, 60f));
        dic.Add("button_housyu_get_blackout", new DataTextureAtlasRow("MissionCommon.png", 652f, 590f, 221f, 60f));
        dic.Add("button_log", new DataTextureAtlasRow("MissionCommon.png", 0f, 843f, 92f, 92f));
        // Red and yellow menu buttons share x and size; yellow's y is 336 + 66 + 2 = 404.
        dic.Add("button_menu_red", new DataTextureAtlasRow("MissionCommon.png", 652f, 336f, 207f, 66f));
        dic.Add("button_menu_yellow", new DataTextureAtlasRow("MissionCommon.png", 652f, 404f, 207f, 66f));
        // The page buttons form a column at x 946 with y 784, 864, 944 and 1024, each 78 high plus
        // a 2-pixel gap, so prev comes first in the column though next is listed first.
        dic.Add("button_page_next", new DataTextureAtlasRow("MissionCommon.png", 946f, 864f, 78f, 78f));
        dic.Add("button_page_next_off", new DataTextureAtlasRow("MissionCommon.png", 946f, 944f, 78f, 78f));
        dic.Add("button_page_prev", new DataTextureAtlasRow("MissionCommon.png", 946f, 784f, 78f, 78f));
        dic.Add("button_page_prev_off", new DataTextureAtlasRow("MissionCommon.png", 946f, 1024f, 78f, 78f));
        dic.Add("button_return", new DataTextureAtlasRow("MissionCommon.png", 851f, 698f, 173f, 90f));
        dic.Add("button_select", new DataTextureAtlasRow("MissionCommon.png", 354f, 741f, 150f, 54f));
        dic.Add("caption_mission_big", new DataTextureAtlasRow("MissionCommon.png", 427f, 795f, 497f, 45f));
        dic.Add("caption_mission_small", new DataTextureAtlasRow("MissionCommon.png", 547f, 749f, 377f, 45f));
        dic.Add("friend_bonus", new DataTextureAtlasRow("MissionCommon.png", 94f, 844f, 413f, 34f));
        dic.Add("friend_button", new DataTextureAtlasRow("MissionCommon.png", 313f, 1024f, 626f, 144f));
        dic.Add("friend_corner", new DataTextureAtlasRow("MissionCommon.png", 544f, 853f, 48f, 45f));
        dic.Add("hp", new DataTextureAtlasRow("MissionCommon.png", 0f, 745f, 50f, 30f));
        dic.Add("icon_beginner", new DataTextureAtlasRow("MissionCommon.png", 475f, 685f, 33f, 36f));
        dic.Add("icon_clear", new DataTextureAtlasRow("MissionCommon.png", 624f, 241f, 93f, 88f));
        dic.Add("icon_clear_big", new DataTextureAtlasRow("MissionCommon.png", 8f, 1007f, 134f, 125f));
        // The coin icon and purple_coin share y 414 and size 53 by 42 and sit side by side: 916 +
        // 53 + 2 = 971.
        dic.Add("icon_coin", new DataTextureAtlasRow("MissionCommon.png", 916f, 414f, 53f, 42f));
        dic.Add("icon_combo_base", new DataTextureAtlasRow("MissionCommon.png", 160f, 1024f, 151f, 152f));
        dic.Add("icon_failed", new DataTextureAtlasRow("MissionCommon.png", 750f, 877f, 174f, 79f));
        dic.Add("icon_max", new DataTextureAtlasRow("MissionCommon.png", 535f, 702f, 115f, 53f));
        dic.Add("icon_new", new DataTextureAtlasRow("MissionCommon.png", 738f, 203f, 119f, 55f));
        dic.Add("line_raidmenu", new DataTextureAtlasRow("MissionCommon.png", 887f, 218f, 8f, 66f));
        dic.Add("list_area", new DataTextureAtlasRow("MissionCommon.png", 0f, 158f, 613f, 158f));
        dic.Add("list_area_boards", new DataTextureAtlasRow("MissionCommon.png", 1029f, 1085f, 602f, 230f));
        dic.Add("list_area_paper", new DataTextureAtlasRow("MissionCommon.png", 1030f, 389f, 574f, 121f));
        dic.Add("list_em_mission", new DataTextureAtlasRow("MissionCommon.png", 0f, 319f, 613f, 159f));
        dic.Add("list_mission_select", new DataTextureAtlasRow("MissionCommon.png", 0f, 647f, 650f, 326f));
        dic.Add("list_mission_boards", new DataTextureAtlasRow("MissionCommon.png", 1031f, 854f, 633f, 460f));
        dic.Add("list_mission_paper", new DataTextureAtlasRow("MissionCommon.png", 1031f, 264f, 603f, 259f));
        dic.Add("list_result", new DataTextureAtlasRow("MissionCommon.png", 0f, 683f, 473f, 36f));
        dic.Add("list_stamina_round", new DataTextureAtlasRow("MissionCommon.png", 0f, 713f, 326f, 26f));
        dic.Add("mark_team", new DataTextureAtlasRow("MissionCommon.png", 642f, 838f, 106f, 40f));
        // The gauge and its frame start at the same x 52, and both y plus height reach 759: 749 +
        // 10 and 737 + 22.
        dic.Add("mis_enemygauge", new DataTextureAtlasRow("MissionCommon.png", 52f, 749f, 288f, 10f));
        dic.Add("mis_frame_enemygauge", new DataTextureAtlasRow("MissionCommon.png", 52f, 737f, 300f, 22f));
        dic.Add("mission_limit_bg", new DataTextureAtlasRow("MissionCommon.png", 744f, 262f, 136f, 38f));
        // The two panel backgrounds share x 914 and a 110 square, stacked 112 apart: 258 + 110 + 2
        // = 370.
        dic.Add("panel_bg_normal", new DataTextureAtlasRow("MissionCommon.png", 914f, 370f, 110f, 110f));
        dic.Add("panel_bg_rare", new DataTextureAtlasRow("MissionCommon.png", 914f, 258f, 110f, 110f));
        dic.Add("purple_coin", new DataTextureAtlasRow("MissionCommon.png", 971f, 414f, 53f, 42f));
        dic.Add("text_bg_1", new DataTextureAtlasRow("MissionCommon.png", 926f, 826f, 8f, 120f));
        dic.Add("text_bg_2", new DataTextureAtlasRow("MissionCommon.png", 936f, 864f, 8f, 158f));
        dic.Add("title_window", new DataTextureAtlasRow("MissionCommon.png", 615f, 146f, 399f, 146f));
        dic.Add("warning", new DataTextureAtlasRow("MissionCommon.png", 94f, 808f, 297f, 57f));
        // From here on, rows point at the gacha sheet; the two banner arrows sit side by side, 630
        // + 36 + 2 = 668.
        dic.Add("bannar_next", new DataTextureAtlasRow("gacha_common.png", 668f, 1024f, 36f, 54f));
        dic.Add("bannar_prev", new DataTextureAtlasRow("gacha_common.png", 630f, 1024f, 36f, 54f));
        dic.Add("button_gacha", new DataTextureAtlasRow("gacha_common.png", 527f, 125f, 497f, 125f));
        dic.Add("button_gacha_small", new DataTextureAtlasRow("gacha_common.png", 737f, 244f, 287f, 117f));
        dic.Add("button_gacha_top", new DataTextureAtlasRow("gacha_common.png", 706f, 891f, 318f, 131f));
        dic.Add("button_gacha_top_blackout", new DataTextureAtlasRow("gacha_common.png", 706f, 1024f, 318f, 131f));
        dic.Add("button_monster_list", new DataTextureAtlasRow("gacha_common.png", 740f, 240f, 276f, 110f));
        // The gacha arrow buttons repeat the page-button pattern at x 626: y 728, 808, 888 and
        // 968, stepping 78 plus 2, with prev first.
        dic.Add("button_next", new DataTextureAtlasRow("gacha_common.png", 626f, 808f, 78f, 78f));
        dic.Add("button_next_off", new DataTextureAtlasRow("gacha_common.png", 626f, 888f, 78f, 78f));
        dic.Add("button_prev", new DataTextureAtlasRow("gacha_common.png", 626f, 728f, 78f, 78f));
        dic.Add("button_prev_off", new DataTextureAtlasRow("gacha_common.png", 626f, 968f, 78f, 78f));
        dic.Add("button_reset", new DataTextureAtlasRow("gacha_common.png", 595f, 642f, 153f, 96f));
        dic.Add("button_reset_blackout", new DataTextureAtlasRow("gacha_common.png", 642f, 544f, 153f, 96f));
        dic.Add("button_return_gacha", new DataTextureAtlasRow("gacha_common.png", 797f, 544f, 172f, 89f));
        dic.Add("buttongacha_another", new DataTextureAtlasRow("gacha_common.png", 641f, 312f, 383f, 66f));
        // The 580 by 64 captions form one column at x 0, stepping 66 in y from 292 for miracle to
        // 688 for normal; the row order here does not follow that column order.
        dic.Add("caption_big", new DataTextureAtlasRow("gacha_common.png", 0f, 556f, 580f, 64f));
        dic.Add("caption_deluxe", new DataTextureAtlasRow("gacha_common.png", 0f, 424f, 580f, 64f));
        dic.Add("caption_information", new DataTextureAtlasRow("gacha_common.png", 0f, 1024f, 578f, 162f));
        dic.Add("caption_event", new DataTextureAtlasRow("gacha_common.png", 0f, 358f, 580f, 64f));
        dic.Add("caption_miracle", new DataTextureAtlasRow("gacha_common.png", 0f, 292f, 580f, 64f));
        dic.Add("caption_normal", new DataTextureAtlasRow("gacha_common.png", 0f, 688f, 580f, 64f));
        dic.Add("caption_premium", new DataTextureAtlasRow("gacha_common.png", 0f, 622f, 580f, 64f));
        dic.Add("caption_special", new DataTextureAtlasRow("gacha_common.png", 0f, 490f, 580f, 64f));
        // The four 53 by 42 coins stack at x 971 stepping 44: purple 520, rainbow 564, friend 608,
        // gold 652.
        dic.Add("coin_friend", new DataTextureAtlasRow("gacha_common.png", 971f, 608f, 53f, 42f));
        dic.Add("coin_gold", new DataTextureAtlasRow("gacha_common.png", 971f, 652f, 53f, 42f));
        dic.Add("coin_purple", new DataTextureAtlasRow("gacha_common.png", 971f, 520f, 53f, 42f));
        dic.Add("coin_rainbow", new DataTextureAtlasRow("gacha_common.png", 971f, 564f, 53f, 42f));
        // Ticket icons also stack, premium at 580 and deluxe at 616, 34 high plus 2.
        dic.Add("deluxe_ticket_icon", new DataTextureAtlasRow("gacha_common.png", 905f, 616f, 64f, 34f));
        dic.Add("DX_gachacount_01", new DataTextureAtlasRow("gacha_common.png", 529f, 223f, 206f, 96f));
        dic.Add("gacha_count_bg", new DataTextureAtlasRow("gacha_common.png", 416f, 38f, 78f, 38f));
        dic.Add("gacha_title", new DataTextureAtlasRow("gacha_common.png", 0f, 110f, 416f, 110f));
        dic.Add("gift_notice", new DataTextureAtlasRow("gacha_common.png", 789f, 439f, 235f, 125f));
        dic.Add("loading_monster", new DataTextureAtlasRow("gacha_common.png", 393f, 190f, 134f, 36f));
        dic.Add("monstar_parameter_bg", new DataTextureAtlasRow("gacha_common.png", 747f, 726f, 277f, 72f));
        dic.Add("monster_icon_bg", new DataTextureAtlasRow("gacha_common.png", 677f, 424f, 110f, 110f));
        dic.Add("nombre_bg", new DataTextureAtlasRow("gacha_common.png", 371f, 223f, 156f, 31f));
        dic.Add("own_coin_bg", new DataTextureAtlasRow("gacha_common.png", 0f, 140f, 512f, 28f));
        dic.Add("premiam_ticket_icon", new DataTextureAtlasRow("gacha_common.png", 905f, 580f, 64f, 34f));
        dic.Add("recommend_bg", new DataTextureAtlasRow("gacha_common.png", 0f, 860f, 620f, 170f));
        dic.Add("title_bg", new DataTextureAtlasRow("gacha_common.png", 787f, 758f, 237f, 30f));
        // These rows name character_image without a suffix; girl and lily_tips carry identical
        // rectangles, so both keys cut the same 500 by 680 region.
        dic.Add("girl", new DataTextureAtlasRow("character_image", 0f, 1024f, 500f, 680f));
        dic.Add("tips_title_logo", new DataTextureAtlasRow("character_image", 0f, 342f, 290f, 172f));
        dic.Add("nowloading", new DataTextureAtlasRow("character_image", 0f, 168f, 195f, 53f));
        dic.Add("lily_tips", new DataTextureAtlasRow("character_image", 0f, 1024f, 500f, 680f));
        dic.Add("balloon", new DataTextureAtlasRow("character_image", 402f, 175f, 622f, 175f));
        Data = dic;
    }
}
