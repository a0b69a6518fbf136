/*
 * Request for get_shop_item_list with no fields: FromObject ignores its input and returns a new
 * instance, and ToObject returns an empty Hashtable, so MessageName alone identifies the call.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> ショップ商品一覧情報取得 リクエスト </summary>

	public class MessageGetShopItemListRequest : BaseMessage
	{
		public MessageGetShopItemListRequest()
		{
		}

		public override string MessageName => "get_shop_item_list";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetShopItemListRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetShopItemListRequest();

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			var root = new System.Collections.Hashtable();

			return root;
		}
	}
}
