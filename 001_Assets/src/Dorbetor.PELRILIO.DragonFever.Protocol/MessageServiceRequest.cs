/*
 * Converts a service request, holding a uuid string, a long user identifier, a client version and
 * a device type, to and from a Hashtable. The request always reports that it uses HTTPS.
 * FromObject copies each key when its value has the expected type, a string for uuid and a double
 * for the numbers. ToObject writes the four keys back unchanged.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageServiceRequest : BaseMessage
    {
        /// <summary>
        /// HTTPS通信が必要な場合はここにTrueを設定
        /// </summary>
        public override bool UseHttps
        {
            get { return true; }
            // The setter ignores any value, so assigning false does not change the getter's answer
            // of true.
            set { }
        }
        
        #region constructor
        
        public MessageServiceRequest()
        {
            Uuid = string.Empty;
            UserIdentifier = 0l;
            ClientVersion = 0;
            DeviceType = 0;
        }
        
        public MessageServiceRequest(
            string
        uuid,
            long
        userIdentifier,
            int
        clientVersion,
            int
        deviceType)
        {
            Uuid = uuid;
            UserIdentifier = userIdentifier;
            ClientVersion = clientVersion;
            DeviceType = deviceType;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "service"; }
        }
        
        public string Uuid
        {
            get;
            set;
        }
        public long UserIdentifier
        {
            get;
            set;
        }
        public int ClientVersion
        {
            get;
            set;
        }
        public int DeviceType
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageServiceRequest FromObject(Hashtable rootObject)
        {
            var message_service_request = new MessageServiceRequest();
            
            // A uuid that is missing, null or not a string leaves string.Empty from the
            // constructor, so Uuid is never null after FromObject.
            if (rootObject.ContainsKey("uuid") && rootObject["uuid"] is string)
            {
                message_service_request.Uuid =
                    (string)((string)rootObject["uuid"]);
            }
            // user_identifier arrives as a double and is truncated to long. Values above 2^53
            // cannot all be held exactly in a double, so very large identifiers may not come
            // through unchanged.
            if (rootObject.ContainsKey("user_identifier") && rootObject["user_identifier"] is double)
            {
                message_service_request.UserIdentifier =
                    (long)((double)rootObject["user_identifier"]);
            }
            if (rootObject.ContainsKey("client_version") && rootObject["client_version"] is double)
            {
                message_service_request.ClientVersion =
                    (int)((double)rootObject["client_version"]);
            }
            if (rootObject.ContainsKey("device_type") && rootObject["device_type"] is double)
            {
                message_service_request.DeviceType =
                    (int)((double)rootObject["device_type"]);
            }
            return message_service_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("uuid", Uuid);
            rootObject.Add("user_identifier", UserIdentifier);
            rootObject.Add("client_version", ClientVersion);
            rootObject.Add("device_type", DeviceType);
            return rootObject;
        }
        #endregion
    }
}
