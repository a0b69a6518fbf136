/*
 * Describes a new-player registration: identity strings, client and content version numbers, a
 * numeric ID and device details, each mapped onto one snake_case key. FromObject copies an entry
 * only when it has the expected type, string for text fields and double for numbers. Anything
 * missing or mistyped therefore stays at the constructor default of an empty string or zero.
 * ToObject writes all ten fields back without any checks. The message also forces its UseHttps
 * flag to true, whatever a caller assigns.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 新規登録リクエストクラス
    /// </summary>
    public class MessageRegisterRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRegisterRequest()
        {
            // Text fields start as empty strings, not null, so a default instance never writes
            // null for them unless a caller assigns null.
            this.Uuid = string.Empty;
            this.PlayerName = string.Empty;
            this.Language = string.Empty;
            this.ClientVersion = default(int);
            this.DlcVersion = default(int);
            this.NoahId = default(long);
            this.Platform = string.Empty;
            this.Device = string.Empty;
            this.DeviceType = default(int);
            this.DeviceModel = string.Empty;
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRegisterRequest(string uuid, string playerName, string language, int clientVersion, int dlcVersion, long noahId, string platform, string device, int deviceType, string deviceModel)
        {
            // Arguments are stored unchanged, and a null string here is later written into the
            // table as a null value.
            this.Uuid = uuid;
            this.PlayerName = playerName;
            this.Language = language;
            this.ClientVersion = clientVersion;
            this.DlcVersion = dlcVersion;
            this.NoahId = noahId;
            this.Platform = platform;
            this.Device = device;
            this.DeviceType = deviceType;
            this.DeviceModel = deviceModel;
        }

        #region プロパティ
        // ------------------------------------------
        //                                   プロパティ
        // ------------------------------------------

        /// <summary>
        /// HTTPSでサーバー通信を行っているかどうか
        /// </summary>
        public override bool UseHttps
        {
            get
            {
                // The getter ignores any stored state and reports true for every instance.
                return true;
            }
            // The setter is empty, so an assignment such as UseHttps = false has no effect on this
            // message.
            set
            {
            }
        }

        /// <summary>
        /// メッセージ名を取得します。<br />
        /// このメッセージ名は、送受信処理で使用される事に注意してください。
        /// </summary>
        /// <value>メッセージ名</value>
        public override string MessageName
        {
            get
            {
                // MessageRegisterResponse returns the same string.
                return "register";
            }
        }

        /// <summary>
        /// UUIDを取得または設定します
        /// </summary>
        /// <value>UUID</value>
        public string Uuid
        {
            get;
            set;
        }

        /// <summary>
        /// プレイヤー名を取得または設定します
        /// </summary>
        /// <value>プレイヤー名</value>
        public string PlayerName
        {
            get;
            set;
        }

        /// <summary>
        /// 言語を取得または設定します
        /// </summary>
        /// <value>言語</value>
        public string Language
        {
            get;
            set;
        }

        /// <summary>
        /// クライアントバージョンを取得または設定します
        /// </summary>
        /// <value>クライアントバージョン</value>
        public int ClientVersion
        {
            get;
            set;
        }

        /// <summary>
        /// DLCバージョンを取得または設定します
        /// </summary>
        /// <value>DLCバージョン</value>
        public int DlcVersion
        {
            get;
            set;
        }

        /// <summary>
        /// ノアIDを取得または設定します
        /// </summary>
        /// <value>ノアID</value>
        public long NoahId
        {
            get;
            set;
        }

        /// <summary>
        /// プラットフォームを取得または設定します
        /// </summary>
        /// <value>プラットフォーム</value>
        public string Platform
        {
            get;
            set;
        }

        /// <summary>
        /// デバイスを取得または設定します
        /// </summary>
        /// <value>デバイス</value>
        public string Device
        {
            get;
            set;
        }

        /// <summary>
        /// デバイスタイプを取得または設定します
        /// </summary>
        /// <value>デバイスタイプ</value>
        public int DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// デバイスモデルを取得または設定します
        /// </summary>
        /// <value>デバイスモデル</value>
        public string DeviceModel
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// BaseMessage型のrootObjectからMessageRegisterの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRegisterに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRegister。変換に失敗していたらdefaultの値が</returns>
        public static MessageRegisterRequest FromObject(Hashtable rootObject)
        {
            // Each block below checks both presence and type, so a number sent as the string "3"
            // is ignored and that field stays 0.
            MessageRegisterRequest p = new MessageRegisterRequest();

            // uuid
            if (rootObject.ContainsKey("uuid") &&
                rootObject["uuid"] is string)
            {
                // A null or non-string value fails the is-test, which keeps Uuid as an empty
                // string.
                p.Uuid = (string)rootObject["uuid"];
            }

            // player_name
            if (rootObject.ContainsKey("player_name") &&
                rootObject["player_name"] is string)
            {
                p.PlayerName = (string)rootObject["player_name"];
            }

            // language
            if (rootObject.ContainsKey("language") &&
                rootObject["language"] is string)
            {
                // Language is kept as whatever string arrives, and its format is not checked.
                p.Language = (string)rootObject["language"];
            }

            // client_version
            if (rootObject.ContainsKey("client_version") &&
                rootObject["client_version"] is double)
            {
                // Versions are read as doubles and truncated, so 105.0 becomes 105.
                p.ClientVersion = (int)(double)rootObject["client_version"];
            }

            // dlc_version
            if (rootObject.ContainsKey("dlc_version") &&
                rootObject["dlc_version"] is double)
            {
                // dlc_version goes through the same double-to-int truncation, and a value beyond
                // the int range converts to an unspecified number.
                p.DlcVersion = (int)(double)rootObject["dlc_version"];
            }

            // noah_id
            if (rootObject.ContainsKey("noah_id") &&
                rootObject["noah_id"] is double)
            {
                // A double holds whole numbers exactly only up to 2^53 (9,007,199,254,740,992), so
                // larger IDs arrive already rounded before this cast to long.
                p.NoahId = (long)(double)rootObject["noah_id"];
            }

            // platform
            if (rootObject.ContainsKey("platform") &&
                rootObject["platform"] is string)
            {
                p.Platform = (string)rootObject["platform"];
            }

            // device
            if (rootObject.ContainsKey("device") &&
                rootObject["device"] is string)
            {
                p.Device = (string)rootObject["device"];
            }

            // device_type
            if (rootObject.ContainsKey("device_type") &&
                rootObject["device_type"] is double)
            {
                // The numeric code is truncated to int in the same way as the versions, and its
                // meaning is not interpreted here.
                p.DeviceType = (int)(double)rootObject["device_type"];
            }

            // device_model
            if (rootObject.ContainsKey("device_model") &&
                rootObject["device_model"] is string)
            {
                p.DeviceModel = (string)rootObject["device_model"];
            }

            // Fields whose entries were absent or mistyped keep their defaults, so the result is
            // never null, even for an empty table.
            return p;
        }

        /// <summary>
        /// MessageRegisterをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Every property is written, defaults included, so each key is present even when its
            // value is an empty string or zero.
            Hashtable rootObject = new Hashtable();

            // uuid
            rootObject.Add("uuid", this.Uuid);

            // player_name
            rootObject.Add("player_name", this.PlayerName);

            // language
            rootObject.Add("language", this.Language);

            // client_version
            rootObject.Add("client_version", this.ClientVersion);

            // dlc_version
            rootObject.Add("dlc_version", this.DlcVersion);

            // noah_id
            rootObject.Add("noah_id", this.NoahId);

            // platform
            rootObject.Add("platform", this.Platform);

            // device
            rootObject.Add("device", this.Device);

            // device_type
            rootObject.Add("device_type", this.DeviceType);

            // device_model
            rootObject.Add("device_model", this.DeviceModel);

            // The ten key literals are distinct, so Hashtable.Add never meets a duplicate key
            // here; NoahId goes in as a boxed long and the other numbers as boxed int.
            return rootObject;
        }
    }
}
