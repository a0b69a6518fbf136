/*
 * Reply to get_quiz_list with a result code, the name of the quiz being held and its categories,
 * each category converted by MessageQuizCategoryInfo. FromObject fills a default instance, so a
 * missing name stays empty and missing categories leave an empty list. ToObject writes result,
 * name and quiz_categories every time.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetQuizListResponse : BaseMessage
	{
		public MessageGetQuizListResponse()
		{
			Result = 0;
			Name = string.Empty;
			QuizCategories = new List<MessageQuizCategoryInfo>();
		}

		/// <summary>
		/// The name and list are stored by reference as passed, and ToObject needs the list to be
		/// non-null.
		/// </summary>
		public MessageGetQuizListResponse(int result, string name, List<MessageQuizCategoryInfo> quizCategories)
		{
			Result = result;
			Name = name;
			QuizCategories = quizCategories;
		}

		public override string MessageName
		{
			get { return "get_quiz_list"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public string Name { get; set; }	// 開催中のクイズ名

		public List<MessageQuizCategoryInfo> QuizCategories { get; set; }	// クイズカテゴリー一覧

		new public static MessageGetQuizListResponse FromObject(Hashtable rootObject)
		{
			MessageGetQuizListResponse message = new MessageGetQuizListResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// 開催中のクイズ名
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				// Only string values are taken, so a numeric name is ignored and the empty default
				// remains.
				message.Name = (string)rootObject["name"];
			}	// if

			// クイズカテゴリー一覧
			if (rootObject.ContainsKey("quiz_categories"))
			{
				// Elements of quiz_categories that are not Hashtables are skipped, so the
				// resulting count can be lower than the incoming array length.
				ArrayList quiz_categories = rootObject["quiz_categories"] as ArrayList;
				if (quiz_categories != null)
				{
					foreach (object subObject in quiz_categories)
					{
						Hashtable quiz_category = subObject as Hashtable;
						if (quiz_category != null)
						{
							message.QuizCategories.Add(
								MessageQuizCategoryInfo.FromObject(quiz_category)
							);
						}

					}	// foreach

				}	// if

			}	// if

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// メッセージ結果
			rootObject.Add("result", Result);

			// 開催中のクイズ名
			rootObject.Add("name", Name);

			// クイズカテゴリー一覧
			ArrayList quiz_categories = new ArrayList();

			foreach (MessageQuizCategoryInfo quiz_category in QuizCategories)
			{
				quiz_categories.Add(quiz_category.ToObject());
			}

			rootObject.Add("quiz_categories", quiz_categories);

			return rootObject;
		}
	}
}
