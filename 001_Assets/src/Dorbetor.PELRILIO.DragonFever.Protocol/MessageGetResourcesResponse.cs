/*
 * Holds the reply to get_resources: a result code plus resource records. Each record is converted
 * by MessageResourceInfo's own FromObject and ToObject, so this class only handles the outer
 * Hashtable and the list.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> リソース情報取得 応答 </summary>

	public class MessageGetResourcesResponse : BaseMessage
	{
		public MessageGetResourcesResponse()
		{
			Result = 0;
			Resources = new System.Collections.Generic.List<MessageResourceInfo>();
		}

		public MessageGetResourcesResponse(int result, System.Collections.Generic.List<MessageResourceInfo> resources)
		{
			Result = result;
			Resources = resources;
		}

		public override string MessageName => "get_resources";
		public override int Result { get; set; }

		/// <summary> リソース情報配列 </summary>

		public System.Collections.Generic.List<MessageResourceInfo> Resources { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetResourcesResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// Missing or mistyped keys leave Result at zero and Resources empty; rootObject must
			// not be null.
			var obj = new MessageGetResourcesResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			// Entries in the array that are not Hashtables are skipped; the others are appended in
			// order.
			if (rootObject.ContainsKey("resources"))
			{
				var list = rootObject["resources"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.Resources.Add(MessageResourceInfo.FromObject(child));
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			// An empty Resources list still writes an empty array under resources, so the key is
			// always present.
			var list1 = new System.Collections.ArrayList();
			foreach (var child in Resources)
			{
				list1.Add(child.ToObject());
			}
			root.Add("resources", list1);

			return root;
		}
	}
}
