/*
 * Carries a gimmick record, an integer GimmickType plus a list of integers in Value, under the
 * message name gimmick_info. FromObject reads gimmick_type as a double and walks the value array,
 * keeping only numeric entries in their original order. ToObject writes the type as int and copies
 * the list into a fresh ArrayList.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	using System.Collections.Generic;
	
	/// <summary>
	/// 
    /// メッセージGimmickInfoクラス
    /// 
	/// </summary>
    public class MessageGimmickInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGimmickInfo"/> class.
        /// </summary>
        public MessageGimmickInfo( )
        {
            this.GimmickType = 0;
            // Value starts as an empty list, so FromObject can append to it without a null check.
            this.Value = new List<int>();
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGimmickInfo"/> class.
        /// </summary>
        /// <param name="gimmickType">種別</param>
        public MessageGimmickInfo( int gimmickType, List<int> value )
        {
            this.GimmickType = gimmickType;
            // The list is stored by reference, not copied, so later changes by the caller show up
            // here. A null list makes ToObject throw.
            this.Value = value;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "gimmick_info";
            }
        }
        
        /// <summary>
        /// 種別
        /// </summary>
        public int GimmickType
        {
            get;
            set;
        }
        
        public List<int> Value
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGimmickInfo FromObject( Hashtable rootObject )
        {
            MessageGimmickInfo message = new MessageGimmickInfo();
            
            if( rootObject.ContainsKey("gimmick_type") && rootObject["gimmick_type"] is double )
            {
                message.GimmickType = (int)(double)rootObject["gimmick_type"];
            }
            
            if( rootObject.ContainsKey("value") )
            {
                // A value that is null or not an ArrayList leaves Value empty without error.
                ArrayList stringList = rootObject["value"] as ArrayList;
                if( stringList != null )
                {
                    foreach( var str in stringList )
                    {
                        // Non-double elements are dropped silently, so [3.0, "x", 5.0] becomes [3,
                        // 5] and later indexes shift down by one.
                        if( str is double )
                        {
                            // Each element truncates toward zero, so 7.8 becomes 7.
                            message.Value.Add( (int)(double)str );
                        }
                    }
                }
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
            
            messageObject.Add( "gimmick_type", this.GimmickType );
            
            // The ArrayList constructor copies the current items, so the table does not share the
            // List. A null Value throws ArgumentNullException here.
            messageObject.Add( "value", new ArrayList( this.Value ) );
            
            return messageObject;
        }
    }
}
