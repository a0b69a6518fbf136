/// <summary>
/// Carries one tip's ids, title, description text and display type as public fields, each set
/// unchanged from the matching constructor argument.
/// </summary>
public class DataTipRow
{
    public int tips_id;
    public int category_id;
    public string title;
    public string desc;
    public int disp_type;

    public DataTipRow(
        int tips_id,
        int category_id,
        string title,
        string desc,
        int disp_type)
    {
        this.tips_id = tips_id;
        this.category_id = category_id;
        this.title = title;
        this.desc = desc;
        this.disp_type = disp_type;
    }

}
