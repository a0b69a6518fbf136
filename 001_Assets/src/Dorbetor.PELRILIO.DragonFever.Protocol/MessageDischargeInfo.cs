/*
 * Converts one discharge_info entry, a damage percentage paired with the resources it grants, to
 * and from a Hashtable. It is the element type of MessageEnemyInfo.Dischargies, so its FromObject
 * and ToObject run once per element whenever an enemy is converted.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// discharge_info メッセージクラス.
	/// </summary>
	public class MessageDischargeInfo : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDischargeInfo()
		{
			this.DamagePercent = (int)0;
			// Empty rather than null, so parsing can append to it and ToObject can iterate it when
			// no "resources" key was sent.
			this.Resources = new List<MessageResourceInfo>();
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="damagePercent">撃破時与ダメージ率</param>
		/// <param name="resources">撃破時アイテムリスト</param>
		public MessageDischargeInfo(int damagePercent, List<MessageResourceInfo> resources)
		{
			this.DamagePercent = damagePercent;
			this.Resources = resources;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "discharge_info";
			}
		}
		
		/// <summary>
		/// 撃破時与ダメージ率を取得または設定します.
		/// </summary>
		public int DamagePercent
		{
			get;
			set;
		}

		/// <summary>
		/// 撃破時アイテムリストを取得または設定します.
		/// </summary>
		public List<MessageResourceInfo> Resources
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
		public static MessageDischargeInfo FromObject(Hashtable rootObject)
		{
			MessageDischargeInfo message = new MessageDischargeInfo();
			// A missing or non-double damage_percent leaves 0; a fraction such as 37.5 is
			// truncated to 37.
			if (rootObject.ContainsKey("damage_percent") == true && rootObject["damage_percent"] is double)
				message.DamagePercent = (int)(double)rootObject["damage_percent"];
			if (rootObject.ContainsKey("resources") == true) {
				// A value that is not an ArrayList leaves Resources empty, and items that are not
				// Hashtables are skipped.
				ArrayList messageResourcesList = rootObject["resources"] as ArrayList;
				if (messageResourcesList != null) {
					foreach (var item in messageResourcesList) {
						Hashtable messageResourcesHashtable = item as Hashtable;
						if (messageResourcesHashtable != null) {
							message.Resources.Add(MessageResourceInfo.FromObject(messageResourcesHashtable));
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
			rootObject.Add("damage_percent", (int)this.DamagePercent);
			// Resources are written as an ArrayList of per-item Hashtables, the same shape
			// FromObject reads.
			ArrayList resourcesList = new ArrayList();
			foreach (var item in this.Resources) {
				resourcesList.Add(item.ToObject());
			}
			rootObject.Add("resources", resourcesList);
			return rootObject;
		}
	}
}
