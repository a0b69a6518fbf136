/*
 * Holds the reply to get_shop_item_list: a result code, a monster box count, and three record
 * lists for resources, shop items and campaign shop items. FromObject starts from a default
 * instance and fills each field only when its key holds the expected type. It hands each nested
 * record to that record type's FromObject. ToObject writes all five keys into a new Hashtable,
 * rebuilding each list as an ArrayList of child Hashtables.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> ショップ商品一覧情報取得 応答 </summary>

	public class MessageGetShopItemListResponse : BaseMessage
	{
		/// <summary>
		/// All three lists start empty, so FromObject can append to them, and a reply that lacks a
		/// list still exposes an empty one.
		/// </summary>
		public MessageGetShopItemListResponse()
		{
			Result = 0;
			MonsterBoxNum = 0;
			Resources = new System.Collections.Generic.List<MessageResourceInfo>();
			ShopItems = new System.Collections.Generic.List<MessageShopItemInfo>();
			CampaignShopItems = new System.Collections.Generic.List<MessageCampaignShopItemInfo>();
		}

		/// <summary>
		/// The lists are stored by reference, so a caller that later changes them also changes what
		/// ToObject writes.
		/// </summary>
		public MessageGetShopItemListResponse(int result, int monsterBoxNum, System.Collections.Generic.List<MessageResourceInfo> resources, System.Collections.Generic.List<MessageShopItemInfo> shopItems, System.Collections.Generic.List<MessageCampaignShopItemInfo> campaignShopItems)
		{
			Result = result;
			MonsterBoxNum = monsterBoxNum;
			Resources = resources;
			ShopItems = shopItems;
			CampaignShopItems = campaignShopItems;
		}

		public override string MessageName => "get_shop_item_list";
		public override int Result { get; set; }

		/// <summary> モンスター所持数 </summary>

		public int MonsterBoxNum { get; set; }

		/// <summary> リソース情報配列 </summary>

		public System.Collections.Generic.List<MessageResourceInfo> Resources { get; set; }

		/// <summary> ショップ商品一覧情報 </summary>

		public System.Collections.Generic.List<MessageShopItemInfo> ShopItems { get; set; }

		/// <summary> キャンペーンショップ商品一覧情報 </summary>

		public System.Collections.Generic.List<MessageCampaignShopItemInfo> CampaignShopItems { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetShopItemListResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// rootObject must not be null; every key is optional, and each one that is missing or
			// of the wrong type leaves its default.
			var obj = new MessageGetShopItemListResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			// The count arrives as a double and is truncated, so 40.0 gives 40 and 40.7 also gives
			// 40.
			if (rootObject.ContainsKey("monster_box_num") && rootObject["monster_box_num"] is double)
				obj.MonsterBoxNum = (int)(double)rootObject["monster_box_num"];

			// All three lists are read the same way: the value must be an ArrayList, and elements
			// that are not Hashtables are skipped. A resources array holding two tables and a null
			// therefore gives two records.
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

			if (rootObject.ContainsKey("shop_items"))
			{
				var list = rootObject["shop_items"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.ShopItems.Add(MessageShopItemInfo.FromObject(child));
					}
				}
			}

			if (rootObject.ContainsKey("campaign_shop_items"))
			{
				var list = rootObject["campaign_shop_items"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.CampaignShopItems.Add(MessageCampaignShopItemInfo.FromObject(child));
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
			// Writes all five keys on every call, with the three lists in their current order; an
			// empty list becomes an empty ArrayList.
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			root.Add("monster_box_num", this.MonsterBoxNum);
			var list2 = new System.Collections.ArrayList();
			foreach (var child in Resources)
			{
				list2.Add(child.ToObject());
			}
			root.Add("resources", list2);
			var list3 = new System.Collections.ArrayList();
			foreach (var child in ShopItems)
			{
				list3.Add(child.ToObject());
			}
			root.Add("shop_items", list3);
			var list4 = new System.Collections.ArrayList();
			foreach (var child in CampaignShopItems)
			{
				list4.Add(child.ToObject());
			}
			root.Add("campaign_shop_items", list4);

			return root;
		}
	}
}
