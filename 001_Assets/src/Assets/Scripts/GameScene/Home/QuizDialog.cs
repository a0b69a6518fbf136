/*
 * Runs a yes/no quiz for one category as a small state machine. Setup resets to the first question
 * and fades the panel in. The two button handlers then move between START, QUESTION, CORRECT,
 * WRONG and END, and StateChange redraws the text, icons and visible buttons for each state it
 * enters. An answer is correct when the pressed button matches the quiz's Answer: 1 for yes, 2 for
 * no. When the dialog closes after some progress, SendAnswer reports how many questions were
 * passed, trims them on success and refreshes the QuizMenu.
 */
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class QuizDialog : MonoBehaviour
{
	public UIPanel panel;
	public Fader fader;
	public UIButton yesButton;
	public UIButton noButton;
	public UIButton yesAnswer;
	public UIButton noAnswer;
	public SpriteText quizText;
	public SpriteText yesButtonText;
	public SpriteText noButtonText;
	public GameObject stateIconQuestion;
	public GameObject stateIconCorrect;
	public GameObject stateIconWrong;

	public void Setup(MessageQuizCategoryInfo quizCategoryInfo)
	{
		// isBusy ignores a second Setup while the one-second open wait is running. Open and
		// OnDisable both clear it.
		if (isBusy)
		{
			return;
		}
		isBusy = true;
		this.quizCategoryInfo = quizCategoryInfo;
		// currentIndex must be reset before StateChange, which reads the quiz at that index.
		currentIndex = 0;

		StateChange(State.START);
		StartCoroutine(Open());
	}

	private IEnumerator Open()
	{
		fader.FadeOut();
		panel.BringIn();

		yield return new WaitForSeconds(1f);
		
		isBusy = false;
	}

	private void OnYesButton()
	{
		switch (state)
		{
			case State.START:
				StateChange(State.QUESTION);
				break;
			case State.QUESTION:
			{
				// Yes is correct only when Answer is 1; any other value, including 2, counts as
				// wrong.
				MessageQuizInfo qi = quizCategoryInfo.Quizes[currentIndex];
				State nextQuizState;
				if (qi.Answer == 1)
				{
					SeHandler.Instance.Play(21);
					nextQuizState = State.CORRECT;
				}
				else
				{
					SeHandler.Instance.Play(22);
					nextQuizState = State.WRONG;
				}
				StateChange(nextQuizState);
				break;
			}
			case State.CORRECT:
			{
				// On the correct screen, yes moves on. When the index reaches the count, for
				// example index 2 of 3 quizzes becoming 3, END is shown instead of another
				// question.
				currentIndex++;
				if (currentIndex < quizCategoryInfo.Quizes.Count)
				{
					StateChange(State.QUESTION);
				}
				else
				{
					StateChange(State.END);
				}
				break;
			}
			case State.WRONG:
				StateChange(State.QUESTION);
				break;
			case State.END:
				SendAnswer();
				CloseQuizDialog();
				break;
		}
	}

	private void OnNoButton()
	{
		switch (state)
		{
			case State.START:
				CloseQuizDialog();
				break;
			case State.QUESTION:
			{
				MessageQuizInfo qi = quizCategoryInfo.Quizes[currentIndex];
				State nextQuizState;
				if (qi.Answer == 2)
				{
					SeHandler.Instance.Play(21);
					nextQuizState = State.CORRECT;
				}
				else
				{
					SeHandler.Instance.Play(22);
					nextQuizState = State.WRONG;
				}
				StateChange(nextQuizState);
				break;
			}
			// Closing from a correct screen still counts the question just answered, so the index
			// goes up before SendAnswer reports it.
			case State.CORRECT:
				currentIndex++;
				SendAnswer();
				CloseQuizDialog();
				break;
			// Closing after a wrong answer reports only the questions passed before it.
			case State.WRONG:
				SendAnswer();
				CloseQuizDialog();
				break;
			case State.END:
				SendAnswer();
				CloseQuizDialog();
				break;
		}
	}

	private void StateChange(State state)
	{
		GameObject nextObj = null;
		string quizMessage = null;
		string yesMessage = null;
		string noMessage = null;
		// qi is null once currentIndex is past the last quiz, which happens only in END. START and
		// END never read qi, so they work with that null.
		MessageQuizInfo qi = currentIndex < quizCategoryInfo.Quizes.Count ? quizCategoryInfo.Quizes[currentIndex] : null;
		bool showYesButton = false;

		switch (state)
		{
			case State.START:
				quizMessage = string.Format(StaticMessage.GetMessage("$_QUIZ_MESSAGE_START"), quizCategoryInfo.Name);
				yesMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_START");
				noMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_CLOSE");
				break;
			case State.QUESTION:
				nextObj = stateIconQuestion;
				quizMessage = qi.Question;
				yesMessage = qi.Yes;
				noMessage = qi.No;
				break;
			case State.CORRECT:
				nextObj = stateIconCorrect;
				quizMessage = qi.Correct;
				// On the last question's correct screen, showYesButton goes to noButton.Hide and
				// hides the no button, leaving only the end button.
				if ((currentIndex + 1) == quizCategoryInfo.Quizes.Count)
				{
					yesMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_END");
					showYesButton = true;
					noMessage = string.Empty;
				}
				else
				{
					yesMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_NEXT");
					noMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_CLOSE");
				}
				break;
			case State.WRONG:
				nextObj = stateIconWrong;
				quizMessage = qi.Wrong;
				yesMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_RETRY");
				noMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_CLOSE");
				break;
			case State.END:
				quizMessage = string.Format(StaticMessage.GetMessage("$_QUIZ_MESSAGE_END"), quizCategoryInfo.Name);
				yesMessage = StaticMessage.GetMessage("$_QUIZ_BUTTON_CLOSE");
				showYesButton = true;
				noMessage = string.Empty;
				break;
		}

		// Only the icon for the new state is enabled, scaled to one and replayed. The others are
		// disabled and scaled to zero, and START and END hide all three.
		GameObject[] iconObjs = { stateIconQuestion, stateIconCorrect, stateIconWrong };
		foreach (var iconObj in iconObjs)
		{
			if (iconObj == nextObj)
			{
				iconObj.SetActive(true);
				iconObj.transform.localScale = Vector3.one;
				Animation anim = iconObj.GetComponent<Animation>();
				StartParticle sp = iconObj.GetComponent<StartParticle>();
				if (sp != null)
				{
					sp.DestroyParticle();
				}
				if (anim != null)
				{
					anim.Play();
				}
			}
			else
			{
				iconObj.SetActive(false);
				iconObj.transform.localScale = Vector3.zero;
			}
		}
		quizText.Text = quizMessage;
		// Questions use the separate answer buttons, labelled from the quiz; every other state
		// uses the main yes/no buttons.
		if (state == State.QUESTION)
		{
			yesButton.Hide(true);
			noButton.Hide(true);
			yesAnswer.Hide(false);
			noAnswer.Hide(false);
			yesAnswer.GetComponentInChildren<SpriteText>().Text = yesMessage;
			noAnswer.GetComponentInChildren<SpriteText>().Text = noMessage;
		}
		else
		{
			yesButton.Hide(false);
			noButton.Hide(showYesButton);
			yesAnswer.Hide(true);
			noAnswer.Hide(true);
			yesButtonText.Text = yesMessage;
			noButtonText.Text = noMessage;
		}
		// The new state is stored last, so the switch above works only from the parameter.
		this.state = state;
	}

	private void SendAnswer()
	{
		// With no question passed there is nothing to report, so no request is sent.
		if (currentIndex < 1)
		{
			return;
		}

		// The request carries the count of passed questions, e.g. 2 after the first two were
		// answered correctly.
		NetworkManager.Controller.AddRequest(new MessageAnswerQuizRequest(quizCategoryInfo.QuizCategoryId, currentIndex), (_response) => 
		{
			MessageAnswerQuizResponse response = _response as MessageAnswerQuizResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				List<MessageQuizInfo> quizes = new List<MessageQuizInfo>();
				// On success the passed quizzes are dropped, using currentIndex as it stands when
				// the response arrives. With 5 quizzes and index 2, indices 2 to 4 remain, so the
				// next Setup starts at the first unanswered one.
				for (int i = currentIndex; i < quizCategoryInfo.Quizes.Count; i++)
				{
					quizes.Add(quizCategoryInfo.Quizes[i]);
				}
				quizCategoryInfo.Quizes = quizes;
				// The menu is found through the object named QuizMenu so its list shows the
				// trimmed category.
				QuizMenu menu = GameObject.Find("QuizMenu").GetComponentInChildren<QuizMenu>();
				menu.UpdateView();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	private void CloseQuizDialog()
	{
		fader.FadeIn();
		panel.Dismiss();
	}

	void OnDisable()
	{
		StopCoroutine("Open");
		// Clears isBusy so a dialog disabled during its opening wait can be set up again.
		isBusy = false;
	}

	private MessageQuizCategoryInfo quizCategoryInfo;

	private int currentIndex;
	private State state;

	private bool isBusy;

	private enum State : int
	{
		START = 0,
		QUESTION,
		CORRECT,
		WRONG,
		END,
	}
}
