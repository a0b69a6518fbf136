/*
 * Request for get_quiz_set_list with no fields: FromObject ignores its table, and ToObject always
 * returns an empty Hashtable.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetQuizSetListRequest : BaseMessage
	{
		public MessageGetQuizSetListRequest()
		{

		}

		public override string MessageName
		{
			get { return "get_quiz_set_list"; }
		}

		new public static MessageGetQuizSetListRequest FromObject(Hashtable rootObject)
		{
			MessageGetQuizSetListRequest message = new MessageGetQuizSetListRequest();

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			return rootObject;
		}
	}
}
