/*
 * Holds one gacha listing (id, type, first and regular price, rolls left, a lucky package value, a
 * gift reward group, pickup monster ids, an end time, explanation lines, a big summon count and a
 * flag for the see-all button) and converts it to and from a Hashtable. FromObject starts from
 * defaults and replaces each field only when its key has the expected type, handing the gift to
 * MessagePresentGroupInfo.FromObject and filtering arrays element by element. ToObject writes
 * every field back under the same keys. The see-all flag is the one field whose stored form
 * differs between reading and writing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGachaInfo : BaseMessage
    {
        public MessageGachaInfo()
        {
            GachaId = 0;
            GachaType = 0;
            FirstPrice = 0;
            Price = 0;
            RollRest = 0;
            LuckyPackage = 0;
            // An empty group rather than null, so the Gift.ToObject call in ToObject doesn't throw
            // on a default instance.
            Gift = new MessagePresentGroupInfo();
            PickupMonsters = new List<int>();
            EndAt = 0;
            ExplainList = new List<string>();
            BigSummonCount = 0;
            ShowSeeAll = false;
        }
        /// <summary>
        /// EndAt is taken as long while the other scalar numbers are int; the gift and both lists
        /// are kept by reference.
        /// </summary>
        public MessageGachaInfo(int gachaId, int gachaType, int firstPrice, int price, int rollRest, int luckyPackage, MessagePresentGroupInfo gift, List<int> pickupMonsters, long endAt, List<string> explainList, int bigSummonCount, bool showSeeAll)
        {
            GachaId = gachaId;
            GachaType = gachaType;
            FirstPrice = firstPrice;
            Price = price;
            RollRest = rollRest;
            LuckyPackage = luckyPackage;
            Gift = gift;
            PickupMonsters = pickupMonsters;
            EndAt = endAt;
            ExplainList = explainList;
            BigSummonCount = bigSummonCount;
            ShowSeeAll = showSeeAll;
        }
        public override string MessageName
        {
            get { return "gacha_info"; }
        }
        /// <summary>
        /// ガチャのID
        /// </summary>
        public int GachaId
        {
            get; set;
        }
        /// <summary>
        /// ガチャのタイプ
        /// </summary>
        public int GachaType
        {
            get; set;
        }
        /// <summary>
        /// ガチャの初回の料金
        /// </summary>
        public int FirstPrice
        {
            get; set;
        }
        /// <summary>
        /// ガチャの料金
        /// </summary>
        public int Price
        {
            get; set;
        }
        /// <summary>
        /// ガチャの残り回数
        /// </summary>
        public int RollRest
        {
            get; set;
        }
        public int LuckyPackage
        {
            get; set;
        }
        /// <summary>
        /// ギフトで獲得した報酬
        /// </summary>
        public MessagePresentGroupInfo Gift
        {
            get; set;
        }
        /// <summary>
        /// お知らせ画像に表示するモンスター
        /// </summary>
        public List<int> PickupMonsters
        {
            get; set;
        }
        /// <summary>
        /// ガチャの終了時刻
        /// </summary>
        public long EndAt
        {
            get; set;
        }
        /// <summary>
        /// ガチャの一覧に表示する文言
        /// </summary>
        public List<string> ExplainList
        {
            get; set;
        }
        /// <summary>
        /// 大契約の実行回数
        /// </summary>
        public int BigSummonCount
        {
            get; set;
        }
        /// <summary>
        /// ボタン「全部見る」を表示するかどうか
        /// </summary>
        public bool ShowSeeAll
        {
            get; set;
        }
        public static MessageGachaInfo FromObject(Hashtable rootObject)
        {
            var msg = new MessageGachaInfo();
            if (rootObject.ContainsKey("gacha_id"))
            {
                if (rootObject["gacha_id"] is double)
                {
                    msg.GachaId = (int)((double)rootObject["gacha_id"]);
                }
            }
            if (rootObject.ContainsKey("gacha_type"))
            {
                if (rootObject["gacha_type"] is double)
                {
                    msg.GachaType = (int)((double)rootObject["gacha_type"]);
                }
            }
            if (rootObject.ContainsKey("first_price"))
            {
                if (rootObject["first_price"] is double)
                {
                    msg.FirstPrice = (int)((double)rootObject["first_price"]);
                }
            }
            if (rootObject.ContainsKey("price"))
            {
                if (rootObject["price"] is double)
                {
                    msg.Price = (int)((double)rootObject["price"]);
                }
            }
            if (rootObject.ContainsKey("roll_rest"))
            {
                if (rootObject["roll_rest"] is double)
                {
                    msg.RollRest = (int)((double)rootObject["roll_rest"]);
                }
            }
            if (rootObject.ContainsKey("lucky_package"))
            {
                if (rootObject["lucky_package"] is double)
                {
                    msg.LuckyPackage = (int)((double)rootObject["lucky_package"]);
                }
            }
            if (rootObject.ContainsKey("gift"))
            {
                if (rootObject["gift"] is Hashtable)
                {
                    // A gift value that isn't a Hashtable leaves the empty default group.
                    msg.Gift = MessagePresentGroupInfo.FromObject(rootObject["gift"] as Hashtable);
                }
            }
            if (rootObject.ContainsKey("pickup_monsters"))
            {
                var arrayPickupMonsters = rootObject["pickup_monsters"] as ArrayList;
                if (arrayPickupMonsters != null)
                {
                    foreach (var obj in arrayPickupMonsters)
                    {
                        if (obj is double)
                        {
                            // Pickup ids are narrowed to int, and entries that aren't doubles are
                            // skipped.
                            msg.PickupMonsters.Add((int)((double)obj));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("end_at"))
            {
                if (rootObject["end_at"] is double)
                {
                    // EndAt keeps the long range, so a value beyond the int limits survives the
                    // truncating cast.
                    msg.EndAt = (long)((double)rootObject["end_at"]);
                }
            }
            if (rootObject.ContainsKey("explain_list"))
            {
                var arrayExplainList = rootObject["explain_list"] as ArrayList;
                if (arrayExplainList != null)
                {
                    foreach (var obj in arrayExplainList)
                    {
                        // Only string entries are kept; a null or a number in the array is dropped
                        // and the remaining lines close up in order.
                        if (obj is string)
                        {
                            msg.ExplainList.Add((string)obj);
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("big_summon_count"))
            {
                if (rootObject["big_summon_count"] is double)
                {
                    msg.BigSummonCount = (int)((double)rootObject["big_summon_count"]);
                }
            }
            if (rootObject.ContainsKey("show_see_all"))
            {
                // The flag is read as a number, not a bool, so a boolean value fails this test and
                // leaves ShowSeeAll false.
                if (rootObject["show_see_all"] is double)
                {
                    // The double is truncated before the comparison, so 1.0 and 1.9 both give true
                    // while 0.0 and 2.0 give false.
                    msg.ShowSeeAll = (((int)((double)rootObject["show_see_all"])) == 1)? true:false;
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("gacha_id", GachaId);
            rootObject.Add("gacha_type", GachaType);
            rootObject.Add("first_price", FirstPrice);
            rootObject.Add("price", Price);
            rootObject.Add("roll_rest", RollRest);
            rootObject.Add("lucky_package", LuckyPackage);
            rootObject.Add("gift", Gift.ToObject());
            // Both lists are copied into new ArrayLists, so later edits to PickupMonsters or
            // ExplainList don't reach the table.
            rootObject.Add("pickup_monsters", new ArrayList(PickupMonsters));
            rootObject.Add("end_at", EndAt);
            rootObject.Add("explain_list", new ArrayList(ExplainList));
            rootObject.Add("big_summon_count", BigSummonCount);
            // Written as a bool, while FromObject only accepts a number that truncates to 1, so
            // this table fed straight back to FromObject leaves ShowSeeAll false.
            rootObject.Add("show_see_all", ShowSeeAll);
            return rootObject;
        }
    }
}
