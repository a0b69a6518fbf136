/*
 * Request for get_ranking_event_monster with no fields: FromObject discards the Hashtable it is
 * given and ToObject returns an empty one, so MessageName is the only content the message carries.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> ランキングイベント内モンスター取得 リクエスト </summary>

	public class MessageGetRankingEventMonsterRequest : BaseMessage
	{
		public MessageGetRankingEventMonsterRequest()
		{
		}

		public override string MessageName => "get_ranking_event_monster";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetRankingEventMonsterRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetRankingEventMonsterRequest();

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			var root = new System.Collections.Hashtable();

			return root;
		}
	}
}
