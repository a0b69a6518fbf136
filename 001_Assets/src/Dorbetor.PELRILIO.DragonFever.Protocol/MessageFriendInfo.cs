/*
 * Describes a friend (identifier, name, rank, state, greeting and init values, last login, a
 * leading monster, a list of member monsters and a list of formation ids) and converts it to and
 * from a Hashtable. FromObject fills a default instance key by key, accepting numbers only as
 * double, nested objects only as Hashtable and arrays only as ArrayList, and drops array elements
 * of the wrong type. ToObject rebuilds the same shape, calling MessageMonsterInfo.ToObject for the
 * leading monster and for each member. MessageFriendGreetingInfo nests this class under its friend
 * key.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageFriendInfo : BaseMessage
    {
        public MessageFriendInfo()
        {
            UserIdentifier = 0;
            Name = string.Empty;
            Rank = 0;
            State = 0;
            Greeting = 0;
            InitFriend = 0;
            LastLoggedIn = 0;
            // Non-null defaults let ToObject call Monster.ToObject and loop over Members and
            // Formations without null checks.
            Monster = new MessageMonsterInfo();
            Members = new List<MessageMonsterInfo>();
            Formations = new List<long>();
        }
        /// <summary>
        /// The monster and both lists are stored by reference, not copied, so the caller and this
        /// message share later changes; a null for any of them makes ToObject throw.
        /// </summary>
        public MessageFriendInfo(long userIdentifier, string name, int rank, int state, int greeting, int initFriend, int lastLoggedIn, MessageMonsterInfo monster, List<MessageMonsterInfo> members, List<long> formations)
        {
            UserIdentifier = userIdentifier;
            Name = name;
            Rank = rank;
            State = state;
            Greeting = greeting;
            InitFriend = initFriend;
            LastLoggedIn = lastLoggedIn;
            Monster = monster;
            Members = members;
            Formations = formations;
        }
        public override string MessageName
        {
            get { return "friend_info"; }
        }
        public long UserIdentifier
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
        public int Rank
        {
            get; set;
        }
        public int State
        {
            get; set;
        }
        public int Greeting
        {
            get; set;
        }
        public int InitFriend
        {
            get; set;
        }
        /// <summary>
        /// 最後にログインした日時
        /// </summary>
        public int LastLoggedIn
        {
            get; set;
        }
        /// <summary>
        /// モンスター情報
        /// </summary>
        public MessageMonsterInfo Monster
        {
            get; set;
        }
        public List<MessageMonsterInfo> Members
        {
            get; set;
        }
        public List<long> Formations
        {
            get; set;
        }
        public static MessageFriendInfo FromObject(Hashtable rootObject)
        {
            var msg = new MessageFriendInfo();
            if (rootObject.ContainsKey("user_identifier"))
            {
                if (rootObject["user_identifier"] is double)
                {
                    msg.UserIdentifier = (long)((double)rootObject["user_identifier"]);
                }
            }
            if (rootObject.ContainsKey("name"))
            {
                if (rootObject["name"] is string)
                {
                    msg.Name = (string)rootObject["name"];
                }
            }
            if (rootObject.ContainsKey("rank"))
            {
                if (rootObject["rank"] is double)
                {
                    msg.Rank = (int)((double)rootObject["rank"]);
                }
            }
            if (rootObject.ContainsKey("state"))
            {
                if (rootObject["state"] is double)
                {
                    msg.State = (int)((double)rootObject["state"]);
                }
            }
            if (rootObject.ContainsKey("greeting"))
            {
                if (rootObject["greeting"] is double)
                {
                    msg.Greeting = (int)((double)rootObject["greeting"]);
                }
            }
            if (rootObject.ContainsKey("init_friend"))
            {
                if (rootObject["init_friend"] is double)
                {
                    msg.InitFriend = (int)((double)rootObject["init_friend"]);
                }
            }
            if (rootObject.ContainsKey("last_logged_in"))
            {
                if (rootObject["last_logged_in"] is double)
                {
                    // Truncated to int; if the key is missing or not a double, LastLoggedIn stays
                    // 0.
                    msg.LastLoggedIn = (int)((double)rootObject["last_logged_in"]);
                }
            }
            if (rootObject.ContainsKey("monster"))
            {
                if (rootObject["monster"] is Hashtable)
                {
                    // A monster value that isn't a Hashtable keeps the empty default monster.
                    msg.Monster = MessageMonsterInfo.FromObject(rootObject["monster"] as Hashtable);
                }
            }
            if (rootObject.ContainsKey("members"))
            {
                // A members value that isn't an ArrayList, such as a single object, leaves Members
                // empty instead of failing.
                var arrayMembers = rootObject["members"] as ArrayList;
                if (arrayMembers != null)
                {
                    foreach (var obj in arrayMembers)
                    {
                        // Entries that aren't Hashtables are dropped, so three entries with a null
                        // in the middle produce two members and later positions shift down by one.
                        var objMembers = obj as Hashtable;
                        if (objMembers != null)
                        {
                            msg.Members.Add(MessageMonsterInfo.FromObject(objMembers));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("formations"))
            {
                var arrayFormations = rootObject["formations"] as ArrayList;
                if (arrayFormations != null)
                {
                    foreach (var obj in arrayFormations)
                    {
                        if (obj is double)
                        {
                            // Formation ids that aren't doubles are skipped the same way, and each
                            // kept one is truncated to long.
                            msg.Formations.Add((long)((double)obj));
                        }
                    }
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("user_identifier", UserIdentifier);
            rootObject.Add("name", Name);
            rootObject.Add("rank", Rank);
            rootObject.Add("state", State);
            rootObject.Add("greeting", Greeting);
            rootObject.Add("init_friend", InitFriend);
            rootObject.Add("last_logged_in", LastLoggedIn);
            rootObject.Add("monster", Monster.ToObject());
            // Each member becomes its own nested table in list order; a null entry in Members
            // would throw a NullReferenceException here.
            var members = new ArrayList();
            foreach (var obj in Members)
            {
                members.Add(obj.ToObject());
            }
            rootObject.Add("members", members);
            // Copies the ids, still as long values, into a fresh ArrayList.
            rootObject.Add("formations", new ArrayList(Formations));
            return rootObject;
        }
    }
}
