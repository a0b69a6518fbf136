/*
 * Converts the debug_add_resources request, a list of MessageResourceInfo entries, to and from a
 * Hashtable whose "resources" key holds an ArrayList of per-entry Hashtables.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_add_resources リクエストクラス.
	/// </summary>
	public class MessageDebugAddResourcesRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugAddResourcesRequest()
		{
			// Starts empty rather than null, because FromObject appends to this list and ToObject
			// iterates it.
			this.Resources = new List<MessageResourceInfo>();
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="resources">追加リソース群</param>
		public MessageDebugAddResourcesRequest(List<MessageResourceInfo> resources)
		{
			this.Resources = resources;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug_add_resources";
			}
		}
		
		/// <summary>
		/// 追加リソース群を取得または設定します.
		/// </summary>
		public List<MessageResourceInfo> Resources
		{
			get;
			set;
		}

		/// <summary>
		/// オブジェクトからのメッセージ生成.
		/// </summary>
		/// <returns>
		/// メッセージ
		/// </returns>
		/// <param name="rootObject">Dictionary構造</param>
		public static MessageDebugAddResourcesRequest FromObject(Hashtable rootObject)
		{
			MessageDebugAddResourcesRequest message = new MessageDebugAddResourcesRequest();
			if (rootObject.ContainsKey("resources") == true) {
				// A value that is not an ArrayList, such as null or a generic list, is ignored and
				// the list stays empty; entries that are not Hashtables are skipped, so [{..}, 5,
				// {..}] yields two resources in their original order.
				ArrayList messageResourcesList = rootObject["resources"] as ArrayList;
				if (messageResourcesList != null) {
					foreach (var item in messageResourcesList) {
						Hashtable messageResourcesHashtable = item as Hashtable;
						if (messageResourcesHashtable != null) {
							message.Resources.Add(MessageResourceInfo.FromObject(messageResourcesHashtable));
						}
					}
				}
			}
			return message;
		}

		/// <summary>
		/// オブジェクトに変換.
		/// </summary>
		/// <returns>
		/// Dictionary構造
		/// </returns>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			ArrayList resourcesList = new ArrayList();
			// Each entry is converted by its own ToObject; a null Resources list or a null entry
			// throws here.
			foreach (var item in this.Resources) {
				resourcesList.Add(item.ToObject());
			}
			rootObject.Add("resources", resourcesList);
			return rootObject;
		}
	}
}
