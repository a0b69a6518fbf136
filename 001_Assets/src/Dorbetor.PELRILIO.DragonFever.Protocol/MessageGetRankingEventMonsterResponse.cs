/*
 * Holds the reply to get_ranking_event_monster: a result code and a list of monster IDs held as
 * plain integers. FromObject reads both from a parsed Hashtable, and ToObject writes them back
 * under result and monsters.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> ランキングイベント内モンスター取得 応答 </summary>

	public class MessageGetRankingEventMonsterResponse : BaseMessage
	{
		public MessageGetRankingEventMonsterResponse()
		{
			Result = 0;
			Monsters = new System.Collections.Generic.List<int>();
		}

		public MessageGetRankingEventMonsterResponse(int result, System.Collections.Generic.List<int> monsters)
		{
			Result = result;
			Monsters = monsters;
		}

		public override string MessageName => "get_ranking_event_monster";
		public override int Result { get; set; }

		/// <summary> ランキングイベント内モンスターID </summary>

		public System.Collections.Generic.List<int> Monsters { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetRankingEventMonsterResponse FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetRankingEventMonsterResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			// An element is kept only if it is boxed as double, and it is truncated to int. An
			// array of 4.0, a string and 7.9 therefore gives 4 and 7.
			if (rootObject.ContainsKey("monsters"))
			{
				var list = rootObject["monsters"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						if (childValue is double)
							obj.Monsters.Add((int)(double)childValue);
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
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			// The ArrayList constructor copies the current IDs, so later changes to Monsters do
			// not alter the returned Hashtable.
			root.Add("monsters", new System.Collections.ArrayList(Monsters));

			return root;
		}
	}
}
