using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_add_monster レスポンスクラス.
	/// </summary>
	public class MessageDebugAddMonsterResponse : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugAddMonsterResponse()
		{
			this.Result = (int)0;
			this.Id = (long)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="result">リザルト</param>
		/// <param name="id">作成したモンスターのID</param>
		public MessageDebugAddMonsterResponse(int result, long id)
		{
			this.Result = result;
			this.Id = id;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug_add_monster";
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
		/// 作成したモンスターのIDを取得または設定します.
		/// </summary>
		public long Id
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
		public static MessageDebugAddMonsterResponse FromObject(Hashtable rootObject)
		{
			MessageDebugAddMonsterResponse message = new MessageDebugAddMonsterResponse();
			if (rootObject.ContainsKey("result") == true && rootObject["result"] is double)
				message.Result = (int)(double)rootObject["result"];
			// id passes through double before it becomes a long. Ids above 2^53 may already be
			// rounded by then, e.g. 2^53 + 1 reads back as 2^53.
			if (rootObject.ContainsKey("id") == true && rootObject["id"] is double)
				message.Id = (long)(double)rootObject["id"];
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
			rootObject.Add("result", (int)this.Result);
			// Id is written as a boxed long, with no conversion to double.
			rootObject.Add("id", (long)this.Id);
			return rootObject;
		}
	}
}
