/*
 * Shows one quiz category. While it has quizzes, the button is enabled and the clear icon is
 * scaled away; with none left, the button is disabled and the clear icon shown.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class QuizCategoryButton : MonoBehaviour
{
	public UIButton button;
	public GameObject clearIcon;
	public SpriteText categoryName;
	
	private MessageQuizCategoryInfo quizCategoryInfo;
	private QuizMenu quizMenu;

	public void Setup(MessageQuizCategoryInfo quizCategoryInfo, QuizMenu quizMenu)
	{
		this.quizCategoryInfo = quizCategoryInfo;
		this.quizMenu = quizMenu;
		
		categoryName.Text = quizCategoryInfo.Name;
		if (0 < quizCategoryInfo.Quizes.Count)
		{
			button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			clearIcon.transform.localScale = Vector3.zero;
		}
		else
		{
			button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			clearIcon.transform.localScale = Vector3.one;
		}
	}
	
	private void OnClick()
	{
		// The click reaches QuizMenu only while quizzes remain, matching the button state Setup
		// chose.
		if (0 < quizCategoryInfo.Quizes.Count)
		{
			quizMenu.OnClickQuiz(quizCategoryInfo);
		}
	}
}
