/*
 * Carries one campaign shop entry between its typed properties and the loosely typed Hashtable
 * form. FromObject reads ten snake_case keys such as "price" and "ended_at" into properties, and
 * ToObject writes the same ten keys back out. The parameterless constructor supplies the values
 * FromObject keeps for any key that is missing or of the wrong type, so the two must stay in step.
 * The nested present group is handed to MessagePresentGroupInfo's own FromObject and ToObject.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// campaign_shop_item_info メッセージクラス.
	/// </summary>
	public class MessageCampaignShopItemInfo : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageCampaignShopItemInfo()
		{
			// FromObject starts from this constructor, so a table lacking "num" or
			// "discount_price" yields 0 rather than an error, and Name is empty rather than null.
			this.ItemType = (int)0;
			this.CampaignShopItemId = (int)0;
			// A fresh nested object rather than null, so ToObject can call
			// PresentGroupInfo.ToObject even when no "present_group_info" key arrived.
			this.PresentGroupInfo = new MessagePresentGroupInfo();
			this.Name = (string)string.Empty;
			this.Price = (int)0;
			this.EndedAt = (long)0;
			this.Num = (int)0;
			this.BoughtNum = (int)0;
			this.DiscountPrice = (int)0;
			this.DiscountNum = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="itemType">アイテムの種類</param>
		/// <param name="campaignShopItemId">キャンペーンショップアイテムID</param>
		/// <param name="presentGroupInfo">アイテム情報</param>
		/// <param name="name">商品名</param>
		/// <param name="price">値段</param>
		/// <param name="endedAt">終了時間</param>
		/// <param name="num">限定数</param>
		/// <param name="boughtNum">交換済み個数</param>
		/// <param name="discountPrice">割引値段</param>
		/// <param name="discountNum">割引数</param>
		public MessageCampaignShopItemInfo(int itemType, int campaignShopItemId, MessagePresentGroupInfo presentGroupInfo, string name, int price, long endedAt, int num, int boughtNum, int discountPrice, int discountNum)
		{
			// Stores the arguments as given, with no checks; passing a null presentGroupInfo makes
			// a later ToObject call throw.
			this.ItemType = itemType;
			this.CampaignShopItemId = campaignShopItemId;
			this.PresentGroupInfo = presentGroupInfo;
			this.Name = name;
			this.Price = price;
			this.EndedAt = endedAt;
			this.Num = num;
			this.BoughtNum = boughtNum;
			this.DiscountPrice = discountPrice;
			this.DiscountNum = discountNum;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "campaign_shop_item_info";
			}
		}
		
		/// <summary>
		/// アイテムの種類を取得または設定します.
		/// </summary>
		public int ItemType
		{
			get;
			set;
		}

		/// <summary>
		/// キャンペーンショップアイテムIDを取得または設定します.
		/// </summary>
		public int CampaignShopItemId
		{
			get;
			set;
		}

		/// <summary>
		/// アイテム情報を取得または設定します.
		/// </summary>
		public MessagePresentGroupInfo PresentGroupInfo
		{
			get;
			set;
		}

		/// <summary>
		/// 商品名を取得または設定します.
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// 値段を取得または設定します.
		/// </summary>
		public int Price
		{
			get;
			set;
		}

		/// <summary>
		/// 終了時間を取得または設定します.
		/// </summary>
		public long EndedAt
		{
			get;
			set;
		}

		/// <summary>
		/// 限定数を取得または設定します.
		/// </summary>
		public int Num
		{
			get;
			set;
		}

		/// <summary>
		/// 交換済み個数を取得または設定します.
		/// </summary>
		public int BoughtNum
		{
			get;
			set;
		}

		/// <summary>
		/// 割引値段を取得または設定します.
		/// </summary>
		public int DiscountPrice
		{
			get;
			set;
		}

		/// <summary>
		/// 割引数を取得または設定します.
		/// </summary>
		public int DiscountNum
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
		public static MessageCampaignShopItemInfo FromObject(Hashtable rootObject)
		{
			// Each numeric field is taken only when its value is a boxed double; an int, long or
			// string under the key is skipped and the default stays. The (int) cast drops the
			// fraction toward zero, e.g. 12.9 gives 12 and -1.5 gives -1.
			MessageCampaignShopItemInfo message = new MessageCampaignShopItemInfo();
			if (rootObject.ContainsKey("item_type") == true && rootObject["item_type"] is double)
				message.ItemType = (int)(double)rootObject["item_type"];
			if (rootObject.ContainsKey("campaign_shop_item_id") == true && rootObject["campaign_shop_item_id"] is double)
				message.CampaignShopItemId = (int)(double)rootObject["campaign_shop_item_id"];
			// Only a Hashtable is parsed; any other value, null included, leaves the empty default
			// group.
			if (rootObject.ContainsKey("present_group_info") == true && rootObject["present_group_info"] is Hashtable)
				message.PresentGroupInfo = MessagePresentGroupInfo.FromObject(rootObject["present_group_info"] as Hashtable);
			if (rootObject.ContainsKey("name") == true && rootObject["name"] is string)
				message.Name = (string)rootObject["name"];
			if (rootObject.ContainsKey("price") == true && rootObject["price"] is double)
				message.Price = (int)(double)rootObject["price"];
			// Read through a double, which holds whole numbers exactly only up to 2^53, so larger
			// values lose their low digits before the cast to long.
			if (rootObject.ContainsKey("ended_at") == true && rootObject["ended_at"] is double)
				message.EndedAt = (long)(double)rootObject["ended_at"];
			if (rootObject.ContainsKey("num") == true && rootObject["num"] is double)
				message.Num = (int)(double)rootObject["num"];
			if (rootObject.ContainsKey("bought_num") == true && rootObject["bought_num"] is double)
				message.BoughtNum = (int)(double)rootObject["bought_num"];
			if (rootObject.ContainsKey("discount_price") == true && rootObject["discount_price"] is double)
				message.DiscountPrice = (int)(double)rootObject["discount_price"];
			if (rootObject.ContainsKey("discount_num") == true && rootObject["discount_num"] is double)
				message.DiscountNum = (int)(double)rootObject["discount_num"];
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
			// Numbers go in as boxed int or long, not double, so handing this table straight back
			// to FromObject would leave every int and long field at 0.
			Hashtable rootObject = new Hashtable();
			rootObject.Add("item_type", (int)this.ItemType);
			rootObject.Add("campaign_shop_item_id", (int)this.CampaignShopItemId);
			// Throws if PresentGroupInfo has been set to null, since ToObject is called on it
			// without a check.
			rootObject.Add("present_group_info", (Hashtable)this.PresentGroupInfo.ToObject());
			// A null Name is added as a null value; Hashtable allows null values though not null
			// keys.
			rootObject.Add("name", (string)this.Name);
			rootObject.Add("price", (int)this.Price);
			rootObject.Add("ended_at", (long)this.EndedAt);
			rootObject.Add("num", (int)this.Num);
			rootObject.Add("bought_num", (int)this.BoughtNum);
			rootObject.Add("discount_price", (int)this.DiscountPrice);
			rootObject.Add("discount_num", (int)this.DiscountNum);
			return rootObject;
		}
	}
}
