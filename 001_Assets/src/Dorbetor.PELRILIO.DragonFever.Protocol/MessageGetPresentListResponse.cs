/*
 * Reply to get_present_list holding a result code and a list of presents, each converted by
 * MessagePresentInfo's own FromObject and ToObject. Parsing fills the list the default constructor
 * creates and takes only an ArrayList whose elements are Hashtables.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPresentListResponse : BaseMessage
	{
		public MessageGetPresentListResponse()
		{
			Result = 0;
			Presents = new List<MessagePresentInfo>();
		}

		/// <summary>
		/// The given list reference is stored as is, not copied, and it must be non-null before
		/// ToObject runs.
		/// </summary>
		public MessageGetPresentListResponse(int result, List<MessagePresentInfo> presents)
		{
			Result = result;
			Presents = presents;
		}

		public override string MessageName
		{
			get { return "get_present_list"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public List<MessagePresentInfo> Presents { get; set; }	// プレゼント一覧

		new public static MessageGetPresentListResponse FromObject(Hashtable rootObject)
		{
			MessageGetPresentListResponse message = new MessageGetPresentListResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// プレゼント一覧
			if (rootObject.ContainsKey("presents"))
			{
				// An absent key, a value that is not an ArrayList or an element that is not a
				// Hashtable adds nothing. A malformed presents entry therefore gives an empty or
				// shorter list.
				ArrayList presents = rootObject["presents"] as ArrayList;
				if (presents != null)
				{
					foreach (object subObject in presents)
					{
						Hashtable present = subObject as Hashtable;
						if (present != null)
						{
							message.Presents.Add(
								MessagePresentInfo.FromObject(present)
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

			// プレゼント一覧
			ArrayList presents = new ArrayList();

			foreach (MessagePresentInfo present in Presents)
			{
				presents.Add(present.ToObject());
			}

			rootObject.Add("presents", presents);

			return rootObject;
		}
	}
}
