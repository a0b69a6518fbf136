/*
 * Backs one lesson entry. Setup stores the server lesson, looks up its data row, hides the hold
 * highlight, shows NEW only for certain states and fills localized texts by lesson id. Select and
 * Release toggle the hold sprite, and clicks are forwarded to LessonMenu.ClickItem.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// Lessonのアイテムに付与することで、機能を提供する。
/// </summary>
public class LessonItem : MonoBehaviour
{
    public DataLessonRow lessonRow;

    [SerializeField]
    public SimSprite hold = null;
    [SerializeField]
    public SimSprite newIcon = null;
    [SerializeField]
    public SpriteText lessonText = null;

    private LessonMenu lessonMenu = null;

    public MessageLessonInfo Lesson { get; private set; }
    public string detailText { get; private set; }
    public string clearText { get; private set; }

    public string menuType {
        get { return lessonRow.menu_type; }
    }

    /// <summary>
    /// lessonの内容をセットする。
    /// </summary>
    public void Setup(LessonMenu lessonMenu, MessageLessonInfo lesson)
    {
        this.lessonMenu = lessonMenu;
        this.Lesson = lesson;

        // Holdを非表示に
        Hide(hold);

        // The NEW icon stays visible only for LessonState 1 or 3; any other state shrinks it to
        // zero scale.
        switch (lesson.LessonState)
        {
            case 1:
            case 3:
                break;
            default:
                // NEWを非表示に
                Hide(newIcon.gameObject);
                break;
        }

        this.lessonRow = DataTableUtility.GetLessonRow(lesson.LessonId);

        // テキストをローカライズ
        this.lessonText.Text = StaticMessage.GetMessage(string.Format("$_LESSON_TITLE_{0}", lesson.LessonId));
        this.detailText      = StaticMessage.GetMessage(string.Format("$_LESSON_DETAIL_{0}", lesson.LessonId));
        this.clearText       = StaticMessage.GetMessage(string.Format("$_LESSON_CLEAR_{0}" , lesson.LessonId));
    }

    private void Show(GameObject obj) { obj.transform.localScale = Vector3.one; }
    private void Hide(GameObject obj) { obj.transform.localScale = Vector3.zero; }

    /// <summary>
    /// The SimSprite overloads change only alpha and keep the sprite's RGB, while the GameObject
    /// overloads change scale.
    /// </summary>
    private void Show(SimSprite obj) { var c = obj.color; obj.SetColor(new Color(c.r, c.g, c.b, 1f)); }
    private void Hide(SimSprite obj) { var c = obj.color; obj.SetColor(new Color(c.r, c.g, c.b, 0f)); }

    public void Select()
    {
        Show(this.hold);
    }

    public void Release()
    {
        Hide(this.hold);
    }

    private void OnClick()
    {
        SeHandler.Instance.Play(14);
        
        this.lessonMenu.ClickItem(this);
    }

    public bool HasMenuType()
    {
        // Returns false when no lesson row was found or its menu_type is empty. The menuType
        // getter reads lessonRow without this check.
        return (this.lessonRow != null && !string.IsNullOrEmpty(this.lessonRow.menu_type));
    }
}
