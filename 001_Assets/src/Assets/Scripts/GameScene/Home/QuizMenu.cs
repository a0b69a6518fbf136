/*
 * A Home menu listing the quiz categories of the set whose id ParamBank holds. RequestMenuOpen
 * fetches the list from the server. On success it stores the response, builds the list and opens
 * the menu; if the server reports no quiz list, it reloads Home. A category tap opens one shared
 * QuizDialog made in CallbackAfterStart, and that dialog calls UpdateView after an answer is
 * accepted.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class QuizMenu : MenuBase
{
	public SpriteText quizName;
	public UIScrollList scrollList;
	public UIListItemContainer categoryButton;
	public UIListItemContainer detail;
	public QuizDialog quizDialogPrefab;

	protected override string PlacementTag
	{
		get
		{
			return "quiz_menu";
		}
	}

	public override void CallbackAfterStart()
	{
		quizDialog = Instantiate(quizDialogPrefab, Vector3.zero, Quaternion.identity) as QuizDialog;
		quizDialog.transform.parent = gameObject.transform;
		// The dialog stays at scale zero until OnClickQuiz scales it to one.
		quizDialog.transform.localScale = Vector3.zero;
	}

	public override void RequestMenuOpen()
	{
		var quizSetId = ParamBank.Retrieve<int>(ParamBank.Key.QuizSetId);
		NetworkManager.Controller.AddRequest(new MessageGetQuizListRequest(quizSetId),
			(_response) => {
				MessageGetQuizListResponse response = _response as MessageGetQuizListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					quizName.Text = response.Name;
					this.response = response;
					UpdateView();
					OpenMenu(HomeMenuController.MenuType.Quiz);
				}
				else if (response.Result == ConstResultCode.GET_QUIZ_LIST_NONE)
				{
					SceneLoader.Instance.RequestLoadLevel("Home", true, 2, true);
				}
			}
		);
		NetworkManager.Controller.PostRequest();
	}

	public void UpdateView()
	{
		// The scroll position is saved and restored so that rebuilding the list keeps the current
		// view.
		float pos = scrollList.ScrollPosition;
		scrollList.ClearList(true);
		foreach (var quizCategory in response.QuizCategories)
		{
			UIListItemContainer obj = Instantiate(categoryButton, Vector3.zero, Quaternion.identity) as UIListItemContainer;
			QuizCategoryButton catButton = obj.GetComponentInChildren<QuizCategoryButton>();
			catButton.Setup(quizCategory, this);
			scrollList.AddItem(obj);
		}
		// A detail item is always added after the category buttons, even when there are no
		// categories.
		UIListItemContainer detailObj = Instantiate(detail, Vector3.zero, Quaternion.identity) as UIListItemContainer;
		scrollList.AddItem(detailObj);
		scrollList.ScrollPosition = pos;
	}

	public void OnClickQuiz(MessageQuizCategoryInfo quizCategoryInfo)
	{
		// Taps are ignored while a server request is busy or retrying.
		if (ServerConnection.IsBusy || ServerConnection.IsRetrying)
		{
			return;
		}

		quizDialog.transform.localScale = Vector3.one;
		quizDialog.Setup(quizCategoryInfo);
	}

	private QuizDialog quizDialog;
	private MessageGetQuizListResponse response;
}
