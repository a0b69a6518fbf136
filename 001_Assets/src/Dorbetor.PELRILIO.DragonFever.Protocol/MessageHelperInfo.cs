/*
 * Describes a helper player entry under the message name helper_info. It holds a long
 * HelperIdentifier, a Name, integer Rank, LastPlayedAt, IsFriend and InitFriend fields, a list of
 * MessageResourceInfo bonuses and one MessageMonsterInfo. FromObject reads the scalars from
 * doubles and strings, builds the Bonus list from each Hashtable in the bonus array, and parses
 * monster through MessageMonsterInfo.FromObject. ToObject mirrors this, turning each nested object
 * back into a Hashtable through its own ToObject. The nested types carry their own keys; this
 * class only places them under bonus and monster.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	using System.Collections.Generic;
	
	/// <summary>
	/// 
    /// メッセージHelperInfoクラス
    /// 
	/// </summary>
    public class MessageHelperInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHelperInfo"/> class.
        /// </summary>
        public MessageHelperInfo( )
        {
            // The long literal 0L keeps the default typed to match the property.
            this.HelperIdentifier = 0L;
            this.Name = string.Empty;
            this.Rank = 0;
            this.LastPlayedAt = 0;
            this.IsFriend = 0;
            this.InitFriend = 0;
            // Both nested members start non-null, so a parsed instance can be serialized even when
            // bonus or monster were absent.
            this.Bonus = new List<MessageResourceInfo>();
            this.Monster = new MessageMonsterInfo();
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHelperInfo"/> class.
        /// </summary>
        /// <param name="name">召喚者名</param>
        /// <param name="rank">召喚者ランク</param>
        /// <param name="isFriend">フレンド承認フラグ。1=済、0=未</param>
        /// <param name="initFriend">初共闘ボーナスフラグ。1=済、0=未</param>
        /// <param name="bonus">ボーナスリソース指標の配列</param>
        /// <param name="monster">モンスター指標</param>
        public MessageHelperInfo( long helperIdentifier, string name, int rank, int lastPlayedAt, int isFriend, int initFriend, List<MessageResourceInfo> bonus, MessageMonsterInfo monster )
        {
            this.HelperIdentifier = helperIdentifier;
            this.Name = name;
            this.Rank = rank;
            this.LastPlayedAt = lastPlayedAt;
            this.IsFriend = isFriend;
            this.InitFriend = initFriend;
            // The bonus list and monster are stored by reference. A null for either makes ToObject
            // throw NullReferenceException.
            this.Bonus = bonus;
            this.Monster = monster;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "helper_info";
            }
        }
        
        /// <summary>
        /// HelperIdentifier is a long, while every other numeric field here is an int.
        /// </summary>
        public long HelperIdentifier
        {
            get;
            set;
        }
        
        /// <summary>
        /// 召喚者名
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        
        /// <summary>
        /// 召喚者ランク
        /// </summary>
        public int Rank
        {
            get;
            set;
        }
        
        /// <summary>
        /// LastPlayedAt is a plain int copied from the table, with no conversion beyond truncation.
        /// </summary>
        public int LastPlayedAt
        {
            get;
            set;
        }
        
        /// <summary>
        /// フレンド承認フラグ。1=済、0=未
        /// </summary>
        public int IsFriend
        {
            get;
            set;
        }
        
        /// <summary>
        /// 初共闘ボーナスフラグ。1=済、0=未
        /// </summary>
        public int InitFriend
        {
            get;
            set;
        }
        
        /// <summary>
        /// ボーナスリソース指標の配列
        /// </summary>
        public List<MessageResourceInfo> Bonus
        {
            get;
            set;
        }
        
        /// <summary>
        /// モンスター指標
        /// </summary>
        public MessageMonsterInfo Monster
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageHelperInfo FromObject( Hashtable rootObject )
        {
            MessageHelperInfo message = new MessageHelperInfo();
            
            if( rootObject.ContainsKey("helper_identifier") && rootObject["helper_identifier"] is double )
            {
                // The value passes through a double first, which holds integers exactly only up to
                // 2^53 (9007199254740992), so a larger identifier arrives already rounded before
                // the long cast.
                message.HelperIdentifier = (long)(double)rootObject["helper_identifier"];
            }
            
            if( rootObject.ContainsKey("name") && rootObject["name"] is string )
            {
                message.Name = (string)rootObject["name"];
            }
            
            if( rootObject.ContainsKey("rank") && rootObject["rank"] is double )
            {
                message.Rank = (int)(double)rootObject["rank"];
            }
            
            if( rootObject.ContainsKey("last_played_at") && rootObject["last_played_at"] is double )
            {
                // The cast truncates toward zero, and a double above int.MaxValue has no defined
                // int result in an unchecked context.
                message.LastPlayedAt = (int)(double)rootObject["last_played_at"];
            }
            
            if( rootObject.ContainsKey("is_friend") && rootObject["is_friend"] is double )
            {
                // IsFriend keeps the raw integer. Values other than 0 or 1 are stored unchanged,
                // so 2.0 gives 2.
                message.IsFriend = (int)(double)rootObject["is_friend"];
            }
            
            if( rootObject.ContainsKey("init_friend") && rootObject["init_friend"] is double )
            {
                message.InitFriend = (int)(double)rootObject["init_friend"];
            }
            
            if( rootObject.ContainsKey("bonus") )
            {
                // A non-ArrayList or null bonus value leaves the list empty without error.
                ArrayList stringList = rootObject["bonus"] as ArrayList;
                if( stringList != null )
                {
                    foreach( var str in stringList )
                    {
                        Hashtable item = str as Hashtable;
                        // Entries that are not Hashtables are skipped, so [{..}, 5, {..}] yields
                        // two bonuses and the order of the rest is kept.
                        if( item != null )
                        {
                            message.Bonus.Add( MessageResourceInfo.FromObject( item ) );
                        }
                    }
                }
            }
            
            if( rootObject.ContainsKey("monster") && rootObject["monster"] is Hashtable )
            {
                // A monster value that is not a Hashtable keeps the default empty
                // MessageMonsterInfo.
                message.Monster = MessageMonsterInfo.FromObject( rootObject["monster"] as Hashtable );
            }
            
            return message;
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            Hashtable messageObject = new Hashtable();
            
            // HelperIdentifier is stored as a boxed long, not double, so feeding this table
            // straight back to FromObject would leave the identifier at 0.
            messageObject.Add( "helper_identifier", this.HelperIdentifier );
            
            messageObject.Add( "name", this.Name );
            
            messageObject.Add( "rank", this.Rank );
            
            messageObject.Add( "last_played_at", this.LastPlayedAt );
            
            messageObject.Add( "is_friend", this.IsFriend );
            
            messageObject.Add( "init_friend", this.InitFriend );
            
            // Each bonus becomes its own Hashtable, giving an ArrayList of tables that matches the
            // shape FromObject reads; an empty Bonus produces an empty array.
            ArrayList tmpList = new ArrayList();
            foreach( var item in this.Bonus )
            {
                tmpList.Add( item.ToObject() );
            }
            messageObject.Add( "bonus", tmpList );
            
            // A null Monster throws NullReferenceException here.
            messageObject.Add( "monster", this.Monster.ToObject() );
            
            return messageObject;
        }
    }
}
