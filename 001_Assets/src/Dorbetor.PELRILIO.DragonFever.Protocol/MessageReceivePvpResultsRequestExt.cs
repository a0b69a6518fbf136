/*
 * Represents the receive_pvp_results request, which has no fields. FromObject returns a new
 * instance without touching rootObject, so a null table is accepted, and ToObject returns a new
 * empty Hashtable each time. Only MessageName sets it apart from the other empty messages.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	public class MessageReceivePvpResultsRequest : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePvpResultsRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePvpResultsRequest()
		{
		}

		/// <summary>
        /// Gets receive_pvp_results.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_pvp_results";
			}
		}


		public static MessageReceivePvpResultsRequest FromObject(Hashtable rootObject )
		{

			MessageReceivePvpResultsRequest msg = new
			    MessageReceivePvpResultsRequest();
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();
			return result;
		}

	}

}
