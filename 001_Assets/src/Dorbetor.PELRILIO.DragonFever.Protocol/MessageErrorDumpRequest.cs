using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// error_dump リクエストクラス.
	/// </summary>
	public class MessageErrorDumpRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageErrorDumpRequest()
		{
			this.Dump = (string)string.Empty;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="dump">ダンプデータ ※gzipでクライアント側で再圧縮してください</param>
		public MessageErrorDumpRequest(string dump)
		{
			this.Dump = dump;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "error_dump";
			}
		}
		
		/// <summary>
		/// ダンプデータ ※gzipでクライアント側で再圧縮してくださいを取得または設定します.
		/// </summary>
		public string Dump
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
		public static MessageErrorDumpRequest FromObject(Hashtable rootObject)
		{
			MessageErrorDumpRequest message = new MessageErrorDumpRequest();
			// Only a string dump is taken. Anything else leaves the empty default.
			if (rootObject.ContainsKey("dump") == true && rootObject["dump"] is string)
				message.Dump = (string)rootObject["dump"];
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
			// The dump string is added exactly as held, with no compressing or encoding here. A
			// null Dump is sent as a null value.
			rootObject.Add("dump", (string)this.Dump);
			return rootObject;
		}
	}
}
