using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Xunit;
using static HomeTests;

// Quiz, lessons and help: the quiz menu and its dialog.
public class QuizTests
{
	// The quiz menu of the Quiz scene with its category button and detail prefabs and the quiz dialog prefab.
	static QuizMenu Menu()
	{
		var menu = Add<QuizMenu>("QuizMenu");
		menu.quizName = Text("QuizName", menu.transform);
		menu.scrollList = Add<UIScrollList>("ScrollList", menu.transform);

		menu.categoryButton = Add<UIListItemContainer>("CategoryItem");
		var category = Add<QuizCategoryButton>("Category", menu.categoryButton.transform);
		category.button = category.gameObject.AddComponent<UIButton>();
		category.gameObject.AddComponent<BoxCollider>();
		category.button.scriptWithMethodToInvoke = category;
		category.button.methodToInvoke = "OnClick";
		category.clearIcon = new GameObject("ClearIcon");
		category.clearIcon.transform.parent = category.transform;
		category.categoryName = Text("Name", category.transform);
		menu.detail = Add<UIListItemContainer>("Detail");

		var dialog = menu.quizDialogPrefab = Add<QuizDialog>("QuizDialog");
		dialog.panel = Add<UIPanel>("Panel", dialog.transform);
		Transform p = dialog.panel.transform;
		dialog.fader = Fader(dialog.transform).GetComponent<Fader>();
		dialog.yesButton = Button("Yes", p, dialog, "OnYesButton");
		dialog.noButton = Button("No", p, dialog, "OnNoButton");
		dialog.yesAnswer = Button("YesAnswer", p, dialog, "OnYesButton");
		Text("Text", dialog.yesAnswer.transform);
		dialog.noAnswer = Button("NoAnswer", p, dialog, "OnNoButton");
		Text("Text", dialog.noAnswer.transform);
		dialog.quizText = Text("QuizText", p);
		dialog.yesButtonText = Text("YesText", dialog.yesButton.transform);
		dialog.noButtonText = Text("NoText", dialog.noButton.transform);
		foreach (string icon in new[] { "Question", "Correct", "Wrong" })
			new GameObject(icon).transform.parent = p;
		dialog.stateIconQuestion = p.Find("Question").gameObject;
		dialog.stateIconCorrect = p.Find("Correct").gameObject;
		dialog.stateIconWrong = p.Find("Wrong").gameObject;
		return menu;
	}

	static QuizCategoryButton Category(QuizMenu menu, int index)
	{
		return ((Component)menu.scrollList.GetItem(index)).GetComponentInChildren<QuizCategoryButton>();
	}

	// The quiz list from the server stand-in shows its categories (one with no quiz left is cleared);
	// a category's quizzes are answered in the dialog (a wrong answer shows why and asks the same question again),
	// the count answered goes to the server, and the category is then shown cleared.
	[Fact]
	public void AnsweringEveryQuizOfACategoryClearsIt()
	{
		var server = ServerExchangeTests.StartServer();
		var asked = new List<string>();
		server.Log = name => { lock (asked) asked.Add(name); };
		try
		{
			StaticMessage.Init("ja");
			Residents();
			var menu = Menu();
			UnityPlayer.RunFrames(2);

			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count == 3));
			Assert.Equal("Beginner quiz", menu.quizName.Text);
			Assert.Equal("Coins", Category(menu, 0).categoryName.Text);
			Assert.Equal(Vector3.zero, Category(menu, 0).clearIcon.transform.localScale);
			Assert.Equal(Vector3.one, Category(menu, 1).clearIcon.transform.localScale);

			Tap(Category(menu, 0).button);
			var dialog = menu.GetComponentInChildren<QuizDialog>();
			Tap(dialog.yesButton);                  // start
			Assert.Equal("Gold coins drop from the pusher?", dialog.quizText.Text);
			Tap(dialog.yesAnswer);                  // right
			Assert.Equal("Right", dialog.quizText.Text);
			Tap(dialog.yesButton);                  // next
			Assert.Equal("Purple coins are free?", dialog.quizText.Text);
			Tap(dialog.yesAnswer);                  // wrong
			Assert.Equal("Not so", dialog.quizText.Text);
			Tap(dialog.yesButton);                  // retry
			Assert.Equal("Purple coins are free?", dialog.quizText.Text);
			Tap(dialog.noAnswer);                   // right, the last one
			Tap(dialog.yesButton);                  // end
			Tap(dialog.yesButton);                  // close: the answers go to the server
			Assert.True(UnityPlayer.RunUntil(() => !ServerConnection.IsBusy && Category(menu, 0).clearIcon.transform.localScale == Vector3.one));
			lock (asked) Assert.Equal(new[] { "get_quiz_list", "answer_quiz" }, asked);
			Assert.False(Category(menu, 0).button.controlIsEnabled);
		}
		finally
		{
			server.Stop();
		}
	}
}
