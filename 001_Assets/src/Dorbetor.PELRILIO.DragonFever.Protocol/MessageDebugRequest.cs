/*
 * Converts the generic debug request, two integer lists named code and value, to and from a
 * Hashtable that holds them as ArrayLists.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug リクエストクラス.
	/// </summary>
	public class MessageDebugRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugRequest()
		{
			this.Code = new List<int>();
			this.Value = new List<int>();
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="code">デバッグコード</param>
		/// <param name="value">デバッグ値</param>
		public MessageDebugRequest(List<int> code, List<int> value)
		{
			// Both lists are stored by reference, so later edits by the caller show up in this
			// message.
			this.Code = code;
			this.Value = value;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug";
			}
		}
		
		/// <summary>
		/// デバッグコードを取得または設定します.
		/// </summary>
		public List<int> Code
		{
			get;
			set;
		}

		/// <summary>
		/// デバッグ値を取得または設定します.
		/// </summary>
		public List<int> Value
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
		public static MessageDebugRequest FromObject(Hashtable rootObject)
		{
			MessageDebugRequest message = new MessageDebugRequest();
			// The code and value lists are read independently, and any entry that is not a double
			// is dropped, so the counts can differ: code [1, 2] with value [10, "x"] gives two
			// codes and one value. Nothing here checks that the lists line up.
			if (rootObject.ContainsKey("code") == true) {
				ArrayList codeList = rootObject["code"] as ArrayList;
				if (codeList != null) {
					foreach (var item in codeList) {
						if (item is double) {
							message.Code.Add((int)(double)item);
						}
					}
				}
			}
			if (rootObject.ContainsKey("value") == true) {
				ArrayList valueList = rootObject["value"] as ArrayList;
				if (valueList != null) {
					foreach (var item in valueList) {
						if (item is double) {
							message.Value.Add((int)(double)item);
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
			// Each list is copied into a new ArrayList of boxed ints; either list being null makes
			// this throw.
			rootObject.Add("code", (ArrayList)new ArrayList(this.Code));
			rootObject.Add("value", (ArrayList)new ArrayList(this.Value));
			return rootObject;
		}
	}
}
