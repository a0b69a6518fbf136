/*
 * Maps the guide images response between a Hashtable and typed objects. FromObject reads a numeric
 * result and turns each table in the guide_images array into a MessageGuideImageInfo. ToObject
 * writes the result and converts every entry back through its own ToObject. Missing or mistyped
 * values leave the defaults.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetGuideImagesResponse : BaseMessage
    {
        public MessageGetGuideImagesResponse()
        {
            this.Result = 0;
            this.GuideImages = new List<MessageGuideImageInfo>();
        }

        /// <summary>
        /// Keeps the caller's list reference; a null list makes ToObject throw when it loops.
        /// </summary>
        public MessageGetGuideImagesResponse(
            int result,
            List<MessageGuideImageInfo> guideImages)
        {
            this.Result = result;
            this.GuideImages = guideImages;
        }

        public override string MessageName { get { return "get_guide_images"; } }

        public override int Result { get; set; }
        public List<MessageGuideImageInfo> GuideImages { get; set; }

        public static MessageGetGuideImagesResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetGuideImagesResponse();
            // FromObject calls ContainsKey on the argument, so unlike the request class it needs a
            // non-null table.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("guide_images"))
            {
                var array1 = rootObject["guide_images"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        // Entries that are not tables are skipped, so the parsed list can be
                        // shorter than the source array.
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.GuideImages.Add(MessageGuideImageInfo.FromObject(hash1));
                        }
                    }
                }
            }
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            hash1.Add("result", this.Result);
            var array1 = new ArrayList();
            foreach (var item1 in this.GuideImages)
            {
                array1.Add(item1.ToObject());
            }
            // The key is written even when the list is empty, and then it holds an empty array.
            hash1.Add("guide_images", array1);
            return hash1;
        }
    }
}
