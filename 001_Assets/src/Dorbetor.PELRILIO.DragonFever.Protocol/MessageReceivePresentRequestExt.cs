namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections.Generic;
    using System.Collections;

	/// <summary>
	/// Request listing present ids. The list starts empty, and the one-argument constructor keeps
	/// the caller's list reference.
	/// </summary>
	public class MessageReceivePresentRequest : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePresentRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePresentRequest()
		{
			PresentIds = new List<int>();
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceivePresentRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceivePresentRequest(List<int> presentIds )
		{
			PresentIds = presentIds;
		}

		/// <summary>
        /// Gets receive_present.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_present";
			}
		}

		/// <summary>
        /// Gets or sets PresentIds.
        /// </summary>
		public List<int> PresentIds { get; set; }

		public static MessageReceivePresentRequest FromObject(Hashtable rootObject )
		{

			MessageReceivePresentRequest msg = new MessageReceivePresentRequest();

			if (rootObject.ContainsKey("present_ids"))
			{
				ArrayList array = rootObject["present_ids"] as ArrayList;
				if (array != null)
				{
					foreach (object item in array)
					{
						// Only double elements are kept, truncated to int, with duplicates and
						// order preserved. The doubles 4, 4 and 9.5 give [4, 4, 9].
						if (item is double)
							{
								msg.PresentIds.Add((int)(double)item);
							}
					}
				}
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			// The ids are copied into a new ArrayList as boxed ints. An empty list is still
			// written as an empty array.
			result.Add("present_ids", new ArrayList(PresentIds));
			return result;
		}

	}

}
