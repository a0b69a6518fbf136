using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_add_resources レスポンスクラス.
	/// </summary>
	public class MessageDebugAddResourcesResponse : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugAddResourcesResponse()
		{
			this.Result = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="result">リザルト</param>
		public MessageDebugAddResourcesResponse(int result)
		{
			this.Result = result;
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
		/// リザルトを取得または設定します.
		/// </summary>
		public override int Result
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
		public static MessageDebugAddResourcesResponse FromObject(Hashtable rootObject)
		{
			MessageDebugAddResourcesResponse message = new MessageDebugAddResourcesResponse();
			// Only a double result is read. If it is absent or of another type, the default 0
			// stays.
			if (rootObject.ContainsKey("result") == true && rootObject["result"] is double)
				message.Result = (int)(double)rootObject["result"];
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
			// result is boxed as int. FromObject reads only double, so this output does not parse
			// back through it unchanged.
			rootObject.Add("result", (int)this.Result);
			return rootObject;
		}
	}
}
