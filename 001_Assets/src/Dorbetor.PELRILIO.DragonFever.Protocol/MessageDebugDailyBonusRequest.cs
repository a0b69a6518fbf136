using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_daily_bonus リクエストクラス.
	/// </summary>
	public class MessageDebugDailyBonusRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugDailyBonusRequest()
		{
			// This is an int, not a bool. FromObject reads only doubles, so a boolean is_momentum
			// value is skipped and leaves 0.
			this.IsMomentum = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="isMomentum">勢いか否か</param>
		public MessageDebugDailyBonusRequest(int isMomentum)
		{
			this.IsMomentum = isMomentum;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug_daily_bonus";
			}
		}
		
		/// <summary>
		/// 勢いか否かを取得または設定します.
		/// </summary>
		public int IsMomentum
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
		public static MessageDebugDailyBonusRequest FromObject(Hashtable rootObject)
		{
			MessageDebugDailyBonusRequest message = new MessageDebugDailyBonusRequest();
			if (rootObject.ContainsKey("is_momentum") == true && rootObject["is_momentum"] is double)
				message.IsMomentum = (int)(double)rootObject["is_momentum"];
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
			// The value is sent as an int, whatever it is. No range is enforced here.
			rootObject.Add("is_momentum", (int)this.IsMomentum);
			return rootObject;
		}
	}
}
