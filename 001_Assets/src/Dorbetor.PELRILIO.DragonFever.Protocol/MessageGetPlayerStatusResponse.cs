/*
 * Holds the get_player_status reply and converts it between typed properties and a Hashtable keyed
 * by snake_case names. FromObject starts from the parameterless constructor's defaults. It
 * overwrites only the fields whose key is present with the expected type, so a missing or mistyped
 * entry keeps zero, false or an empty name. ToObject writes every property back under the same
 * keys, with numbers as int rather than double.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPlayerStatusResponse : BaseMessage
	{
		/// <summary>
		/// These defaults give FromObject a complete object to fill; Name starts as an empty
		/// string, not null.
		/// </summary>
		public MessageGetPlayerStatusResponse()
		{
			Result = 0;
			Rank = 0;
			Exp = 0;
			MaxMonsterBox = 0;
			Name = string.Empty;
			ShowAds = false;
			AdInterval = 0;
			MaxPvpRounds = 0;
			MaxPvpCost = 0;
		}

		public MessageGetPlayerStatusResponse(int result, int rank, int exp, int maxMonsterBox, string name, bool showAds, int adInterval, int maxPvpRounds, int maxPvpCost)
		{
			Result = result;
			Rank = rank;
			Exp = exp;
			MaxMonsterBox = maxMonsterBox;
			Name = name;
			ShowAds = showAds;
			AdInterval = adInterval;
			MaxPvpRounds = maxPvpRounds;
			MaxPvpCost = maxPvpCost;
		}

		public override string MessageName
		{
			get { return "get_player_status"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public int Rank { get; set; }	// 階級値

		public int Exp { get; set; }	// 経験値

		public int MaxMonsterBox { get; set; }	// モンスターボックスの最大数

		public string Name { get; set; }	// プレイヤー名

		public bool ShowAds { get; set; }	// 広告表示有無

		public int AdInterval { get; set; }	// 広告表示時の間隔

		public int MaxPvpRounds { get; set; }	// PVPの最大交戦回数

		public int MaxPvpCost { get; set; } // PVPの再交戦コスト

		/// <summary>
		/// Hides the base FromObject. Numbers are accepted only as double, and the int cast
		/// truncates toward zero, so 7.9 becomes 7.
		/// </summary>
		new public static MessageGetPlayerStatusResponse FromObject(Hashtable rootObject)
		{
			MessageGetPlayerStatusResponse message = new MessageGetPlayerStatusResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// 階級値
			if (rootObject.ContainsKey("rank") && rootObject["rank"] is double)
			{
				message.Rank = (int)(double)rootObject["rank"];
			}	// if

			// 経験値
			if (rootObject.ContainsKey("exp") && rootObject["exp"] is double)
			{
				message.Exp = (int)(double)rootObject["exp"];
			}	// if

			// モンスターボックスの最大数
			if (rootObject.ContainsKey("max_monster_box") && rootObject["max_monster_box"] is double)
			{
				message.MaxMonsterBox = (int)(double)rootObject["max_monster_box"];
			}	// if

			// プレイヤー名
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				message.Name = (string)rootObject["name"];
			}	// if

			// 広告表示有無
			if (rootObject.ContainsKey("show_ads") && rootObject["show_ads"] is double)
			{
				// Ads are on only when the value truncates to exactly 1, so 1.0 and 1.5 give true
				// while 0 or 2 give false.
				message.ShowAds = (int)(double)rootObject["show_ads"] == 1;
			}	// if

			// 広告表示時の間隔
			if (rootObject.ContainsKey("ad_interval") && rootObject["ad_interval"] is double)
			{
				message.AdInterval = (int)(double)rootObject["ad_interval"];
			}	// if

			// PVPの最大交戦回数
			if (rootObject.ContainsKey("max_pvp_rounds") && rootObject["max_pvp_rounds"] is double)
			{
				message.MaxPvpRounds = (int)(double)rootObject["max_pvp_rounds"];
			}

			// PVPの再交戦コスト
			if (rootObject.ContainsKey("max_pvp_cost") && rootObject["max_pvp_cost"] is double)
			{
				message.MaxPvpCost = (int)(double)rootObject["max_pvp_cost"];
			}

			return message;
		}

		/// <summary>
		/// Each key is added once to a fresh table, so Hashtable.Add never meets a duplicate.
		/// show_ads goes out as the bool itself, not as 0 or 1.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// メッセージ結果
			rootObject.Add("result", Result);

			// 階級値
			rootObject.Add("rank", Rank);

			// 経験値
			rootObject.Add("exp", Exp);

			// モンスターボックスの最大数
			rootObject.Add("max_monster_box", MaxMonsterBox);

			// プレイヤー名
			rootObject.Add("name", Name);

			// 広告表示有無
			rootObject.Add("show_ads", ShowAds);

			// 広告表示時の間隔
			rootObject.Add("ad_interval", AdInterval);

			// PVPの最大交戦回数
			rootObject.Add("max_pvp_rounds", MaxPvpRounds);

			// PVPの再交戦コスト
			rootObject.Add("max_pvp_cost", MaxPvpCost);

			return rootObject;
		}
	}
}
