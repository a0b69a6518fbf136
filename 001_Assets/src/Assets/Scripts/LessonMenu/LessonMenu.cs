/*
 * Drives the tutorial lesson menu: it fetches the lesson list from the server, shows either the
 * not-yet-cleared lessons or the cleared ones in a scroll list, and shows the detail text of the
 * selected lesson. RequestMenuOpen caches the response and calls UpdateView with both lists. That
 * call stores them in lessons and clearLessons, which the parameterless UpdateView reads, so it
 * must run first. Every rebuild reads the shared currentList flag to pick the list, selects the
 * first item, may claim a pending reward through ClickItem, and then refreshes the guide cursors.
 * When the reward dialog is closed with OK, the view is rebuilt from the reward response and the
 * cached status flags and lesson list are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// チュートリアルレッスンメニュー.
/// </summary>
public class LessonMenu : MenuBase
{
	/// <summary>
	/// レッスンのリスト.
	/// </summary>
	public UIScrollList lessonList;

	/// <summary>
	/// レッスンアイテムプレハブ.
	/// </summary>
	public UIListItemContainer lessonItemPrefab;

	/// <summary>
	/// クリア済みボタン.
	/// </summary>
	public UIStateToggleBtn clearButton;

	/// <summary>
	/// 現在ボタン.
	/// </summary>
	public UIStateToggleBtn currentButton;

	/// <summary>
	/// はじめるボタン.
	/// </summary>
	public UIButton beginButton;

	/// <summary>
	/// テキストエリア.
	/// </summary>
	public UIScrollList lessonTextArea;

	/// <summary>
	/// スクロールバー.
	/// </summary>
	public ScrollBar scrollBar;

	/// <summary>
	/// スクロールバー座標.
	/// </summary>
	public UnityEngine.Transform scrollBarParent;

	/// <summary>
	/// レッスンメッセージウィンドウ座標.
	/// </summary>
	public UnityEngine.Transform lessonMsgWindowParent;

	/// <summary>
	/// レッスンメッセージウィンドウ.
	/// </summary>
	public UnityEngine.GameObject lessonMsgWindow;

	/// <summary>
	/// カーソルのParent.
	/// </summary>
	public UnityEngine.Transform cursorParent;

	/// <summary>
	/// 上向きカーソル(レッスン1用).
	/// </summary>
	public SimSprite cursorUp;

	/// <summary>
	/// 右下カーソル(レッスン2用).
	/// </summary>
	public SimSprite cursorRightDown;

	/// <summary>
	/// 未クリアか.
	/// </summary>
	private bool currentList = true;

	/// <summary>
	/// 現在のレッスンリスト(実体).
	/// </summary>
	private List<MessageLessonInfo> lessons;

	/// <summary>
	/// クリア済みレッスンリスト(実体).
	/// </summary>
	private List<MessageLessonInfo> clearLessons;

	/// <summary>
	/// レッスンごとのアイテム.
	/// </summary>
	private Dictionary<int, LessonItem> lessonItemMap = new Dictionary<int, LessonItem>();

	/// <summary>
	/// 選択されているレッスン.
	/// </summary>
	private LessonItem selectedItem;

	/// <summary>
	/// Start後の初期化.
	/// </summary>
	public override void CallbackAfterStart()
	{
		// 親をナチュラルボードに持たせる
		this.scrollBar.transform.parent = this.scrollBarParent.transform;
		// Both cursors are optional. Each one present is moved under cursorParent and reset to its
		// origin, so the positions set later in UpdateGuideCursor are relative to that parent.
		if (this.cursorUp != null)
		{
			// 親をナチュラルボードに持たせる
			this.cursorUp.transform.parent = this.cursorParent;
			this.cursorUp.transform.localPosition = UnityEngine.Vector3.zero;
		}

		if (this.cursorRightDown != null)
		{
			// 親をナチュラルボードに持たせる
			this.cursorRightDown.transform.parent = this.cursorParent;
			this.cursorRightDown.transform.localPosition = UnityEngine.Vector3.zero;
		}

		// 親をナチュラルボードに持たせる
		this.lessonMsgWindow.transform.parent = this.lessonMsgWindowParent;
		this.lessonMsgWindow.transform.localPosition = UnityEngine.Vector3.zero;
	}

	/// <summary>
	/// メニュー展開リクエスト.
	/// </summary>
	public override void RequestMenuOpen()
	{
		// The callback acts only on SUCCESS, so a failed request leaves the menu closed.
		NetworkManager.Controller.AddRequest(new MessageGetLessonListRequest(), delegate(BaseMessage _response)
		{
			MessageGetLessonListResponse response = _response as MessageGetLessonListResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				// Resets the tabs to the uncleared view. The current tab is shown as selected and
				// disabled, and the clear tab becomes clickable; currentList is set to match.
				clearButton.SetToggleState("Active");
				clearButton.controlIsEnabled = true;
				currentButton.SetToggleState("Selected");
				currentButton.controlIsEnabled = false;
				currentList = true;

				MessageCacheData.Add(MessageCacheData.Key.Lessons, response, 1d);

				// The list is built before OpenMenu, so the menu opens already filled.
				UpdateView(response.Lessons, response.ClearLessons);

				this.OpenMenu(HomeMenuController.MenuType.Lesson);
			}
		});
		// AddRequest only queues the request; PostRequest sends it. The same pair is used in every
		// request in this class.
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// メニュー非表示リクエスト.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// カーソルを消す
		if (this.cursorUp != null)
		{
			// On close, the cursors are hidden and Ok is reported with the requested next menu, so
			// the controller can move on.
			this.cursorUp.gameObject.SetActive(false);
		}
		if (this.cursorRightDown != null)
		{
			this.cursorRightDown.gameObject.SetActive(false);
		}
		// メニュー非表示リクエストを返す
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	/// <summary>
	/// はじめるボタン が 押されたときのイベント.
	/// </summary>
	private void OnBeginButton()
	{
		// Works only when an item is selected and has a menu type. The analytics call runs before
		// Enum.Parse, and a name that is not a MenuType member throws there and is caught, so
		// nothing else happens.
		if (selectedItem != null && selectedItem.HasMenuType())
		{
			try
			{
				AnalyticsManager.LessonStarted(selectedItem.Lesson.LessonId);
				HomeMenuController.MenuType menuType = (HomeMenuController.MenuType)Enum.Parse(typeof(HomeMenuController.MenuType), selectedItem.menuType);
				switch (menuType)
				{
				// These five types are loaded through SceneLoader; every other type is opened as a
				// home menu through HomeMenuObserver.
				case HomeMenuController.MenuType.SNSConnect:
				case HomeMenuController.MenuType.Quiz:
				case HomeMenuController.MenuType.DataMigration:
				case HomeMenuController.MenuType.Friend:
				case HomeMenuController.MenuType.FriendGreetingSend:
					SceneLoader.Instance.RequestLoadLevel(menuType);
					break;
				default:
					HomeMenuObserver.RequestMenu(menuType);
					break;
				}
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// クリアボタンが押されたときのイベント.
	/// </summary>
	private void OnClearButton()
	{
		// currentList must be set before ButtonClick because UpdateView reads it to pick the list.
		this.currentList = false;
		this.ButtonClick(this.clearButton, this.currentButton);
	}

	/// <summary>
	/// 現在ボタンが押されたときのイベント.
	/// </summary>
	private void OnCurrentButton()
	{
		this.currentList = true;
		this.ButtonClick(this.currentButton, this.clearButton);
	}

	/// <summary>
	/// ボタンが押されたときのイベント.
	/// </summary>
	/// <param name="pushButton">Push button.</param>
	/// <param name="anotherButton">Another button.</param>
	private void ButtonClick(UIStateToggleBtn pushButton, UIStateToggleBtn anotherButton)
	{
		SeHandler.Instance.Play(SeID.Decide);

		lessonList.ScrollListTo(0);

		// The pressed tab is disabled so it cannot be pressed again, and the other tab is
		// re-enabled in its Active state.
		pushButton.controlIsEnabled = false;
		anotherButton.controlIsEnabled = true;
		anotherButton.SetToggleState("Active");

		UpdateView();
	}

	/// <summary>
	/// 画面(レッスンのリスト)更新.
	/// </summary>
	private void UpdateView()
	{
		// リストの表示アイテムを削除
		float scrollPos = lessonList.ScrollPosition;
		// Old items, the id map, the detail text and the selection are all cleared, so the first
		// rebuilt item becomes selected.
		lessonList.ClearList(true);
		lessonItemMap.Clear();
		lessonTextArea.GetComponentInChildren<SpriteText>().Text = string.Empty;
		this.selectedItem = null;

		// クリア済みか
		List<MessageLessonInfo> targetLessons = (this.currentList) ? this.lessons : this.clearLessons;

		// Items are added in server order and mapped by LessonId; a duplicate id would make
		// Dictionary.Add throw.
		foreach (MessageLessonInfo lesson in targetLessons)
		{
			// アイテムの実体生成
			UIListItemContainer thumbnailItem = UnityEngine.Object.Instantiate(this.lessonItemPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UIListItemContainer;

			// レッスンアイテムをセットアップ
			LessonItem lessonItem = thumbnailItem.GetComponentInChildren<LessonItem>();
			lessonItem.Setup(this, lesson);

			// リストアイテムの追加
			lessonList.AddItem(thumbnailItem);

			// 生成したアイテムを登録
			this.lessonItemMap.Add(lesson.LessonId, lessonItem);

			// Only the first item gets selected, so the detail pane starts on the first lesson.
			if (this.selectedItem == null)
			{
				// タイトル更新
				this.SelectItem(lessonItem);
			}

			// クリア済みのレッスンが1件でもあるか
			if (0 < this.clearLessons.Count)
			{
				// 受取可能もしくは未受取
				if (lesson.LessonState == (int)ConstLesson.STATE_NEW || lesson.LessonState == (int)ConstLesson.STATE_CLEARED)
				{
					// If at least one cleared lesson exists, the first NEW or CLEARED lesson is
					// claimed at once and the loop stops, so later lessons are not added in this
					// pass. The reward dialog's OK rebuilds the view from the server's lists.
					this.ClickItem(lessonItem);
					break;
				}
			}
		}
		// スクロール位置を再調整
		lessonList.ScrollPosition = scrollPos;

		// 未クリアリストで未クリアのレッスンがない場合
		if (this.currentList && this.lessons.Count == 0)
		{
			// An empty uncleared list shows the all-clear message in the detail area.
			lessonTextArea.GetComponentInChildren<SpriteText>().Text = StaticMessage.GetMessage("$_LESSON_CLEAR_ALL");
			lessonTextArea.RepositionItems();
		}

		UpdateGuideCursor();
	}


	/// <summary>
	/// 画面(レッスンのリスト)更新.
	/// </summary>
	/// <param name="lessons">レッスン情報.</param>
	/// <param name="clearLessonIds">クリア済みのレッスンID.</param>
	public void UpdateView(List<MessageLessonInfo> lessons, List<int> clearLessonIds)
	{
		this.lessons = lessons;
		// Cleared lessons arrive only as ids, and each is wrapped with STATE_COMPLETED. For
		// example, ids [3, 5] give two completed entries, so ClickItem in the cleared tab only
		// selects them.
		this.clearLessons = new List<MessageLessonInfo>(clearLessonIds.Select(lessonId => new MessageLessonInfo(lessonId, (int)ConstLesson.STATE_COMPLETED)));

		UpdateView();
	}

	/// <summary>
	/// アイテムが押されたときのイベント.
	/// </summary>
	/// <param name="lessonItem">Lesson item.</param>
	public void ClickItem(LessonItem lessonItem)
	{
		// NEW and CLEARED lessons claim their reward; any other state just selects the item.
		switch (lessonItem.Lesson.LessonState)
		{
		// 受取可能 or 未受取
		case (int)ConstLesson.STATE_NEW:
		case (int)ConstLesson.STATE_CLEARED:
			// 未受取報酬
			NetworkManager.Controller.AddRequest(new MessageReceiveLessonRewardRequest(lessonItem.Lesson.LessonId), delegate(BaseMessage _response)
			                                       {
				MessageReceiveLessonRewardResponse response = _response as MessageReceiveLessonRewardResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					// Analyticsレッスン完了を送信
					AnalyticsManager.LessonCompleted(lessonItem.Lesson.LessonId);

					// Each granted item and monster is reported to analytics, and null lists are
					// skipped.
					if (response.Present != null)
					{
						if (response.Present.Items != null)
						{
							foreach (var r in response.Present.Items)
							{
								AnalyticsManager.BenefitGranted(r.ResType, r.Num,
									AnalyticsManager.BenefitSource.LESSONS);
							}
						}
						if (response.Present.Monsters != null)
						{
							foreach (var m in response.Present.Monsters)
							{
								AnalyticsManager.BenefitMonsterGranted(m,
									AnalyticsManager.BenefitSource.LESSONS);
							}
						}
					}

					// The bonus dialog shows the item's clearText. The view and status flags are
					// updated only when OK is pressed.
					ModalDialogBonus.ResponseParameterBonus prms = new ModalDialogBonus.ResponseParameterBonus();
					prms.text = lessonItem.clearText;
					prms.yesButtonText = StaticMessage.GetMessage("$_MODALDIALOG_OK");
					prms.yesButtonCallback = delegate()
					{
						UpdateView(response.Lessons, response.ClearLessons);
						UpdateLessonStatusFlag(response.Flags);
					};
					prms.bonusType = ModalDialogBonus.ResponseParameterBonus.BonusType.Lesson;
					prms.alignmentType = SpriteText.Alignment_Type.Left;

					ModalDialog.Bonus.Open(prms);

					SeHandler.Instance.Play(SeID.Lucky);
				}
			                                       });
			PlayerUpdater.AddResources();
			NetworkManager.Controller.PostRequest();
			// The state is set to completed right after posting, without waiting for the response,
			// so another tap on this item goes to the default branch and only selects it.
			lessonItem.Lesson.LessonState = (int)ConstLesson.STATE_COMPLETED;
			break;
		default:
			this.SelectItem(lessonItem);
			break;
		}
	}

	/// <summary>
	/// アイテムが選択されたとき処理.
	/// </summary>
	/// <param name="lessonItem">Lesson item.</param>
	public void SelectItem(LessonItem lessonItem)
	{
		// 既に選択されている場合
		if (this.selectedItem == lessonItem)
		{
			// Selecting the item already selected returns early and skips the Release/Select and
			// the text layout.
			return;
		}

		// 未選択へ
		if (this.selectedItem != null)
		{
			this.selectedItem.Release();
		}

		// 選択
		this.selectedItem = lessonItem;
		// The begin button is shown only for lessons that have a menu type.
		this.selectedItem.Select();

		// メニュー選択へ遷移するレッスンの場合
		this.beginButton.gameObject.SetActive(this.selectedItem.HasMenuType());

		// テキストを取得
		string detailText = this.selectedItem.detailText;
		// テキストを更新
		lessonTextArea.GetComponentInChildren<SpriteText>().Text = detailText;
		// The text area is laid out before scrollBar.Setup, so the scroll bar reads the updated
		// text.
		lessonTextArea.RepositionItems();
		// スクロールバーを更新
		scrollBar.Setup(this.lessonTextArea);
		// リストアイテムを更新
		lessonList.RepositionItems();
	}

	/// <summary>
	/// 案内カーソル表示.
	/// </summary>
	private void UpdateGuideCursor()
	{
		// カーソルを消す
		if (this.cursorUp != null)
		{
			this.cursorUp.gameObject.SetActive(false);
		}
		if (this.cursorRightDown != null)
		{
			this.cursorRightDown.gameObject.SetActive(false);
		}
		// Both cursors are hidden first, and the cleared tab never shows one.
		if (!this.currentList)
		{
			return;
		}

		// レッスン1,2の場合表示
		bool isEnableLesson1 = false;
		bool isEnableLesson2 = false;
		// The scan stops at the first lesson matching either id, so the earlier one wins. For
		// example, [ID_CLEAR_MISSION, ID_START] shows only cursorRightDown.
		for (int i = 0; i < this.lessons.Count; i++)
		{
			if (this.lessons[i].LessonId == ConstLesson.ID_START)
			{
				isEnableLesson1 = true;
				break;
			}
			else if (this.lessons[i].LessonId == ConstLesson.ID_CLEAR_MISSION)
			{
				isEnableLesson2 = true;
				break;
			}
		}
		if (isEnableLesson1)
		{
			// レッスン1表示
			if (this.cursorUp != null)
			{
				this.cursorUp.gameObject.SetActive(true);
				// These are fixed offsets relative to cursorParent.
				this.cursorUp.transform.localPosition = new UnityEngine.Vector3(90.0f, 100.0f, -1.0f);
			}
		}
		else if (isEnableLesson2)
		{
			// レッスン2表示
			if (this.cursorRightDown != null)
			{
				this.cursorRightDown.gameObject.SetActive(true);
				this.cursorRightDown.transform.localPosition = new UnityEngine.Vector3(-220.0f, -320.0f, -4.0f);
			}
		}
	}

	/// <summary>
	/// レッスンステータスのフラグを更新.
	/// </summary>
	/// <param name="lessonFlags">レッスンステータスのフラグ.</param>
	private void UpdateLessonStatusFlag(int lessonFlags)
	{
		MessageGetStatusResponse newsData = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
		if (null != newsData)
		{
			// Clears the three lesson bits in the cached News flags, keeps every other bit, and
			// ORs in the server's lessonFlags. For example, cached flags holding one non-lesson
			// bit and LESSON_NEW, with lessonFlags 0, keep only the non-lesson bit.
			int maskLessonFlags = ~((1 << ConstStatusFlag.LESSON_NEW) | (1 << ConstStatusFlag.LESSON_CLEARED) | (1 << ConstStatusFlag.LESSON));
			int newsDataFlags = newsData.Flags & maskLessonFlags;
			newsData.Flags = newsDataFlags | lessonFlags;
		}

		// キャッシュにレッスンデータを格納しておく
		NetworkManager.Controller.AddRequest(new MessageGetLessonListRequest(), delegate(BaseMessage _response)
		{
			// The lesson list is fetched again to refresh the Lessons cache; this call passes no
			// third argument.
			MessageGetLessonListResponse response = _response as MessageGetLessonListResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				MessageCacheData.Add(MessageCacheData.Key.Lessons, response);
			}
		});
		NetworkManager.Controller.PostRequest();
	}

}
