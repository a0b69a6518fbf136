/*
 * Converts the service reply, holding an int Result, two strings and an int version number, to and
 * from a Hashtable. FromObject reads strings only when the value is a string and numbers only when
 * it is a double, truncating those to int. Every other field stays at its default of 0 or
 * string.Empty. ToObject writes the same four keys, so the key names here must match those in
 * FromObject for a value to survive a round trip.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageServiceResponse : BaseMessage
    {
        #region constructor
        
        public MessageServiceResponse()
        {
            Result = 0;
            Front = string.Empty;
            AssetBundleUrl = string.Empty;
            AssetBundleVersionDlc = 0;
        }
        
        public MessageServiceResponse(
            int
        result,
            string
        front,
            string
        assetBundleUrl,
            int
        assetBundleVersionDlc)
        {
            Result = result;
            Front = front;
            AssetBundleUrl = assetBundleUrl;
            AssetBundleVersionDlc = assetBundleVersionDlc;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "service"; }
        }
        
        public override int Result
        {
            get;
            set;
        }
        
        public string Front
        {
            get;
            set;
        }
        public string AssetBundleUrl
        {
            get;
            set;
        }
        public int AssetBundleVersionDlc
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageServiceResponse FromObject(Hashtable rootObject)
        {
            var message_service_response = new MessageServiceResponse();
            
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                message_service_response.Result =
                    (int)((double)rootObject["result"]);
            }
            // Strings are taken as they are. A null or numeric front keeps string.Empty, so these
            // properties are never null after parsing.
            if (rootObject.ContainsKey("front") && rootObject["front"] is string)
            {
                message_service_response.Front =
                    (string)((string)rootObject["front"]);
            }
            if (rootObject.ContainsKey("asset_bundle_url") && rootObject["asset_bundle_url"] is string)
            {
                message_service_response.AssetBundleUrl =
                    (string)((string)rootObject["asset_bundle_url"]);
            }
            // A value such as 12.0 becomes 12. A missing key leaves 0, which callers cannot tell
            // apart from a real version 0.
            if (rootObject.ContainsKey("asset_bundle_version_dlc") && rootObject["asset_bundle_version_dlc"] is double)
            {
                message_service_response.AssetBundleVersionDlc =
                    (int)((double)rootObject["asset_bundle_version_dlc"]);
            }
            return message_service_response;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            // Result and AssetBundleVersionDlc go in as boxed ints, while FromObject wants
            // doubles. Only the two strings would survive if this table were passed straight back
            // to FromObject.
            rootObject.Add("result", Result);
            rootObject.Add("front", Front);
            rootObject.Add("asset_bundle_url", AssetBundleUrl);
            rootObject.Add("asset_bundle_version_dlc", AssetBundleVersionDlc);
            return rootObject;
        }
        #endregion
    }
}
