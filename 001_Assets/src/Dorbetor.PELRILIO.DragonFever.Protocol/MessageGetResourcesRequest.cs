/*
 * Requests resources by type, sending one array of integers under resource_types. FromObject
 * rebuilds that list from a parsed Hashtable, and ToObject writes it out as an ArrayList.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> リソース情報取得 リクエスト </summary>

	public class MessageGetResourcesRequest : BaseMessage
	{
		public MessageGetResourcesRequest()
		{
			// Starts with an empty list so FromObject can append to it and ToObject has a
			// collection to copy.
			ResourceTypes = new System.Collections.Generic.List<int>();
		}

		public MessageGetResourcesRequest(System.Collections.Generic.List<int> resourceTypes)
		{
			ResourceTypes = resourceTypes;
		}

		public override string MessageName => "get_resources";
		/// <summary> リソース種別配列 </summary>

		public System.Collections.Generic.List<int> ResourceTypes { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetResourcesRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetResourcesRequest();

			if (rootObject.ContainsKey("resource_types"))
			{
				var list = rootObject["resource_types"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						// Only numbers boxed as double are taken, truncated toward zero; an array
						// of 1.0, 2.5 and a string yields 1 and 2.
						if (childValue is double)
							obj.ResourceTypes.Add((int)(double)childValue);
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

			root.Add("resource_types", new System.Collections.ArrayList(ResourceTypes));

			return root;
		}
	}
}
