/*
 * Builds the login request sent under the message name login. It carries a Uuid, a long
 * UserIdentifier, language, version, platform and device fields, and forces UseHttps to true.
 * FromObject fills each field only when its key holds the expected type, a string or a double, and
 * keeps the empty or zero default otherwise. ToObject writes all nine keys, so an unset field
 * still goes out as its empty or zero default.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージLoginRequestクラス
    /// 
	/// </summary>
    public class MessageLoginRequest : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLoginRequest"/> class.
        /// </summary>
        public MessageLoginRequest( )
        {
            // Strings default to string.Empty rather than null, so ToObject sends empty text for
            // any unset string field.
            this.Uuid = string.Empty;
            // The long literal 0L matches the long property.
            this.UserIdentifier = 0L;
            this.Language = string.Empty;
            this.ClientVersion = 0;
            this.DlcVersion = 0;
            this.Platform = string.Empty;
            this.Device = string.Empty;
            this.DeviceType = 0;
            this.DeviceModel = string.Empty;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLoginRequest"/> class.
        /// </summary>
        /// <param name="uuid">UUID</param>
        /// <param name="userIdentifier">ユーザ識別コード</param>
        /// <param name="language">言語コード</param>
        /// <param name="clientVersion">クライアントバージョン</param>
        /// <param name="dlcVersion">ダウンロードコンテンツバージョン</param>
        /// <param name="platform">プラットフォームコード</param>
        /// <param name="device">デバイス情報</param>
        /// <param name="deviceType">デバイス種別</param>
        /// <param name="deviceModel">デバイス情報</param>
        public MessageLoginRequest( string uuid, long userIdentifier, string language, int clientVersion, int dlcVersion, string platform, string device, int deviceType, string deviceModel )
        {
            // Arguments are stored without checks; a null string is kept and later written as a
            // null value.
            this.Uuid = uuid;
            this.UserIdentifier = userIdentifier;
            this.Language = language;
            this.ClientVersion = clientVersion;
            this.DlcVersion = dlcVersion;
            this.Platform = platform;
            this.Device = device;
            this.DeviceType = deviceType;
            this.DeviceModel = deviceModel;
        }
        
        /// <summary>
        /// HTTPS対応の指定（false：http、true：https）
        /// </summary>
        public override bool UseHttps
        {
            get
            {
                // The getter returns true for every instance, so this request is marked for https
                // whatever a caller assigns.
                return true;
            }
            // The setter body is empty, so assigning false has no effect and reading back still
            // gives true.
            set
            {
            }
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // MessageLoginResponse returns this same string.
                return "login";
            }
        }
        
        /// <summary>
        /// UUID
        /// </summary>
        public string Uuid
        {
            get;
            set;
        }
        
        /// <summary>
        /// ユーザ識別コード
        /// </summary>
        public long UserIdentifier
        {
            get;
            set;
        }
        
        /// <summary>
        /// 言語コード
        /// </summary>
        public string Language
        {
            get;
            set;
        }
        
        /// <summary>
        /// クライアントバージョン
        /// </summary>
        public int ClientVersion
        {
            get;
            set;
        }
        
        /// <summary>
        /// ダウンロードコンテンツバージョン
        /// </summary>
        public int DlcVersion
        {
            get;
            set;
        }
        
        /// <summary>
        /// プラットフォームコード
        /// </summary>
        public string Platform
        {
            get;
            set;
        }
        
        /// <summary>
        /// デバイス情報
        /// </summary>
        public string Device
        {
            // Device and DeviceModel share a doc comment but are separate fields, written under
            // the keys device and device_model.
            get;
            set;
        }
        
        /// <summary>
        /// デバイス種別
        /// </summary>
        public int DeviceType
        {
            get;
            set;
        }
        
        /// <summary>
        /// デバイス情報
        /// </summary>
        public string DeviceModel
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageLoginRequest FromObject( Hashtable rootObject )
        {
            MessageLoginRequest message = new MessageLoginRequest();
            
            // A null rootObject throws NullReferenceException at this first lookup.
            if( rootObject.ContainsKey("uuid") && rootObject["uuid"] is string )
            {
                message.Uuid = (string)rootObject["uuid"];
            }
            
            if( rootObject.ContainsKey("user_identifier") && rootObject["user_identifier"] is double )
            {
                // user_identifier passes through a double, which holds integers exactly only up to
                // 2^53, so larger values arrive already rounded before the long cast.
                message.UserIdentifier = (long)(double)rootObject["user_identifier"];
            }
            
            if( rootObject.ContainsKey("language") && rootObject["language"] is string )
            {
                message.Language = (string)rootObject["language"];
            }
            
            if( rootObject.ContainsKey("client_version") && rootObject["client_version"] is double )
            {
                // The cast truncates toward zero, so 120.0 gives 120. A version above int.MaxValue
                // has no defined int result in an unchecked context.
                message.ClientVersion = (int)(double)rootObject["client_version"];
            }
            
            if( rootObject.ContainsKey("dlc_version") && rootObject["dlc_version"] is double )
            {
                // A dlc_version sent as a string, such as "3", fails the is-double test and leaves
                // DlcVersion at 0.
                message.DlcVersion = (int)(double)rootObject["dlc_version"];
            }
            
            if( rootObject.ContainsKey("platform") && rootObject["platform"] is string )
            {
                // Platform is copied as raw text; no check limits it to known codes.
                message.Platform = (string)rootObject["platform"];
            }
            
            if( rootObject.ContainsKey("device") && rootObject["device"] is string )
            {
                message.Device = (string)rootObject["device"];
            }
            
            if( rootObject.ContainsKey("device_type") && rootObject["device_type"] is double )
            {
                // DeviceType keeps the truncated integer with no range check.
                message.DeviceType = (int)(double)rootObject["device_type"];
            }
            
            // device_model is read independently of device, so either may be present without the
            // other.
            if( rootObject.ContainsKey("device_model") && rootObject["device_model"] is string )
            {
                message.DeviceModel = (string)rootObject["device_model"];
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
            
            // String fields are added as stored, so a null set after construction goes out as a
            // null value.
            messageObject.Add( "uuid", this.Uuid );
            
            // UserIdentifier is written as a boxed long, and the version and type numbers as int;
            // FromObject would accept none of them back without conversion to double.
            messageObject.Add( "user_identifier", this.UserIdentifier );
            
            messageObject.Add( "language", this.Language );
            
            messageObject.Add( "client_version", this.ClientVersion );
            
            messageObject.Add( "dlc_version", this.DlcVersion );
            
            messageObject.Add( "platform", this.Platform );
            
            messageObject.Add( "device", this.Device );
            
            messageObject.Add( "device_type", this.DeviceType );
            
            messageObject.Add( "device_model", this.DeviceModel );
            
            // Each of the nine keys is distinct, so no Add here can fail on a duplicate.
            return messageObject;
        }
    }
}
