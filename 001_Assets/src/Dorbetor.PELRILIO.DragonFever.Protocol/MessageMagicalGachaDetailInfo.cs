/*
 * Carries three integer fields of one gacha detail entry between a Hashtable and typed properties.
 * FromObject starts from the zeroed defaults and overwrites each field only when its key holds a
 * double. ToObject writes all three back as ints under the same snake_case keys.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMagicalGachaDetailInfo : BaseMessage
	{
		public MessageMagicalGachaDetailInfo()
		{
			this.MagicalGachaType = 0;
			this.PointType = 0;
			this.Price = 0;
		}

		public MessageMagicalGachaDetailInfo(int magicalGachaType, int pointType, int price)
		{
			this.MagicalGachaType = magicalGachaType;
			this.PointType = pointType;
			this.Price = price;
		}

		public override string MessageName
		{
			get { return "magical_gacha_detail_info"; }
		}

		public int MagicalGachaType { get; set; }

		public int PointType { get; set; }

		public int Price { get; set; }

		/// <summary>
		/// A missing key or a non-double value leaves that field at 0. A fractional value is
		/// truncated, so a price of 150.7 becomes 150.
		/// </summary>
		public static MessageMagicalGachaDetailInfo FromObject(Hashtable rootObject)
		{
			MessageMagicalGachaDetailInfo ret = new MessageMagicalGachaDetailInfo();
			if (rootObject.ContainsKey("magical_gacha_type") && rootObject["magical_gacha_type"] is double) {
				ret.MagicalGachaType = (int)((double)rootObject["magical_gacha_type"]);
			}
			if (rootObject.ContainsKey("point_type") && rootObject["point_type"] is double) {
				ret.PointType = (int)((double)rootObject["point_type"]);
			}
			if (rootObject.ContainsKey("price") && rootObject["price"] is double) {
				ret.Price = (int)((double)rootObject["price"]);
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("magical_gacha_type", this.MagicalGachaType);
			ret.Add("point_type", this.PointType);
			ret.Add("price", this.Price);
			return ret;
		}
	}
}
