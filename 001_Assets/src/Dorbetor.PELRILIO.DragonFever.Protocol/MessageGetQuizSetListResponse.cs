/*
 * Reply to get_quiz_set_list: a result code and the available quiz sets, each converted by
 * MessageQuizSetInfo. FromObject appends only the Hashtable elements of a quiz_sets ArrayList to
 * the default empty list. ToObject emits one table per set, in list order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetQuizSetListResponse : BaseMessage
	{
		public MessageGetQuizSetListResponse()
		{
			Result = 0;
			QuizSets = new List<MessageQuizSetInfo>();
		}

		public MessageGetQuizSetListResponse(int result, List<MessageQuizSetInfo> quizSets)
		{
			Result = result;
			QuizSets = quizSets;
		}

		public override string MessageName
		{
			get { return "get_quiz_set_list"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public List<MessageQuizSetInfo> QuizSets { get; set; }	// クイズセット一覧

		/// <summary>
		/// A result given as 2.0 yields 2, while one given as a string is ignored and stays 0. A
		/// quiz_sets value of any type other than ArrayList leaves QuizSets empty.
		/// </summary>
		new public static MessageGetQuizSetListResponse FromObject(Hashtable rootObject)
		{
			MessageGetQuizSetListResponse message = new MessageGetQuizSetListResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// クイズセット一覧
			if (rootObject.ContainsKey("quiz_sets"))
			{
				ArrayList quiz_sets = rootObject["quiz_sets"] as ArrayList;
				if (quiz_sets != null)
				{
					foreach (object subObject in quiz_sets)
					{
						Hashtable quiz_set = subObject as Hashtable;
						if (quiz_set != null)
						{
							message.QuizSets.Add(
								MessageQuizSetInfo.FromObject(quiz_set)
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

			// クイズセット一覧
			ArrayList quiz_sets = new ArrayList();

			// An empty QuizSets still writes quiz_sets as an empty array, so the key is always
			// present in the output.
			foreach ( MessageQuizSetInfo quiz_set in QuizSets )
			{
				quiz_sets.Add(quiz_set.ToObject());
			}

			rootObject.Add("quiz_sets", quiz_sets);

			return rootObject;
		}
	}
}
