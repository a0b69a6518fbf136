/*
 * Holds the reply to get_sns_state: a result code and two integer link states. They are read from
 * and written to a Hashtable under result, twitter_enable and facebook_enable.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> SNS連携状態取得 応答 </summary>

	public class MessageGetSnsStateResponse : BaseMessage
	{
		/// <summary>
		/// Both states default to zero, which is also what FromObject leaves when a key is missing
		/// or not a double.
		/// </summary>
		public MessageGetSnsStateResponse()
		{
			Result = 0;
			TwitterEnable = 0;
			FacebookEnable = 0;
		}

		public MessageGetSnsStateResponse(int result, int twitterEnable, int facebookEnable)
		{
			Result = result;
			TwitterEnable = twitterEnable;
			FacebookEnable = facebookEnable;
		}

		public override string MessageName => "get_sns_state";
		public override int Result { get; set; }

		/// <summary> Twitter連携状態 </summary>

		public int TwitterEnable { get; set; }

		/// <summary> Facebook連携状態 </summary>

		public int FacebookEnable { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetSnsStateResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// Each number must be boxed as double and is truncated to int. A value of 1.0 gives 1,
			// while the string "1" is ignored and leaves zero.
			var obj = new MessageGetSnsStateResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			if (rootObject.ContainsKey("twitter_enable") && rootObject["twitter_enable"] is double)
				obj.TwitterEnable = (int)(double)rootObject["twitter_enable"];

			if (rootObject.ContainsKey("facebook_enable") && rootObject["facebook_enable"] is double)
				obj.FacebookEnable = (int)(double)rootObject["facebook_enable"];

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			// Always writes all three keys with their current int values.
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			root.Add("twitter_enable", this.TwitterEnable);
			root.Add("facebook_enable", this.FacebookEnable);

			return root;
		}
	}
}
