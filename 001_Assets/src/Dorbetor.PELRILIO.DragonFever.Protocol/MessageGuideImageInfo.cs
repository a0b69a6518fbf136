/*
 * Describes one guide image entry under the message name guide_image_info: four integers (Id,
 * GuideType, GuideTypeId and DispType) and two strings, ImgUrl and RedirectUrl. FromObject reads
 * each integer only from a double and each string only from a string, leaving the zero or empty
 * default otherwise. ToObject writes all six keys, the integers as int and the strings as stored.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGuideImageInfoクラス
    /// 
	/// </summary>
    public class MessageGuideImageInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGuideImageInfo"/> class.
        /// </summary>
        public MessageGuideImageInfo( )
        {
            // Every field has a non-null default, so an instance from FromObject has empty
            // strings, never null, for URLs the table lacks.
            this.Id = 0;
            this.GuideType = 0;
            this.GuideTypeId = 0;
            this.DispType = 0;
            this.ImgUrl = string.Empty;
            this.RedirectUrl = string.Empty;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGuideImageInfo"/> class.
        /// </summary>
        /// <param name="id">ガイドID</param>
        /// <param name="guideType">ガイド種別</param>
        /// <param name="guideTypeId">ガイド種別ID</param>
        /// <param name="dispType">表示設定</param>
        /// <param name="imgUrl">ガイド画像URL</param>
        /// <param name="redirectUrl">遷移先URL</param>
        public MessageGuideImageInfo( int id, int guideType, int guideTypeId, int dispType, string imgUrl, string redirectUrl )
        {
            // The constructor copies arguments unchecked; null URLs stay null and are later
            // written as null values.
            this.Id = id;
            this.GuideType = guideType;
            this.GuideTypeId = guideTypeId;
            this.DispType = dispType;
            this.ImgUrl = imgUrl;
            this.RedirectUrl = redirectUrl;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // The type has no Result property, so it carries data only.
                return "guide_image_info";
            }
        }
        
        /// <summary>
        /// ガイドID
        /// </summary>
        public int Id
        {
            get;
            set;
        }
        
        /// <summary>
        /// ガイド種別
        /// </summary>
        public int GuideType
        {
            get;
            set;
        }
        
        /// <summary>
        /// ガイド種別ID
        /// </summary>
        public int GuideTypeId
        {
            get;
            set;
        }
        
        /// <summary>
        /// 表示設定
        /// </summary>
        public int DispType
        {
            get;
            set;
        }
        
        /// <summary>
        /// ガイド画像URL
        /// </summary>
        public string ImgUrl
        {
            get;
            set;
        }
        
        /// <summary>
        /// 遷移先URL
        /// </summary>
        public string RedirectUrl
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGuideImageInfo FromObject( Hashtable rootObject )
        {
            MessageGuideImageInfo message = new MessageGuideImageInfo();
            
            // A null rootObject throws NullReferenceException here. Each key is checked
            // independently, so one bad field does not stop the others from loading.
            if( rootObject.ContainsKey("id") && rootObject["id"] is double )
            {
                message.Id = (int)(double)rootObject["id"];
            }
            
            // GuideType and GuideTypeId are separate keys. A missing guide_type_id stays 0 even
            // when guide_type is set.
            if( rootObject.ContainsKey("guide_type") && rootObject["guide_type"] is double )
            {
                message.GuideType = (int)(double)rootObject["guide_type"];
            }
            
            if( rootObject.ContainsKey("guide_type_id") && rootObject["guide_type_id"] is double )
            {
                message.GuideTypeId = (int)(double)rootObject["guide_type_id"];
            }
            
            if( rootObject.ContainsKey("disp_type") && rootObject["disp_type"] is double )
            {
                // DispType is taken as whatever integer arrives, truncated toward zero, so 1.0
                // gives 1. No range check applies.
                message.DispType = (int)(double)rootObject["disp_type"];
            }
            
            if( rootObject.ContainsKey("img_url") && rootObject["img_url"] is string )
            {
                // The URL text is copied as is, with no format check; an empty string is accepted
                // the same as any other.
                message.ImgUrl = (string)rootObject["img_url"];
            }
            
            if( rootObject.ContainsKey("redirect_url") && rootObject["redirect_url"] is string )
            {
                // A null or non-string redirect_url leaves string.Empty, which a caller must treat
                // as no link.
                message.RedirectUrl = (string)rootObject["redirect_url"];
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
            
            // Integers go out as int while FromObject only accepts double, so hand-built inputs
            // for FromObject must box numbers as double.
            messageObject.Add( "id", this.Id );
            
            messageObject.Add( "guide_type", this.GuideType );
            
            messageObject.Add( "guide_type_id", this.GuideTypeId );
            
            messageObject.Add( "disp_type", this.DispType );
            
            // If ImgUrl was set to null after construction, null is stored, since Hashtable allows
            // null values.
            messageObject.Add( "img_url", this.ImgUrl );
            
            messageObject.Add( "redirect_url", this.RedirectUrl );
            
            return messageObject;
        }
    }
}
