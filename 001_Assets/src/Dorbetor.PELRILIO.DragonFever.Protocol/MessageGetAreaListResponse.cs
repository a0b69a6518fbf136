/*
 * Carries the area list response, made up of a result code, a list of MessageAreaInfo entries and
 * an integer of flags, and converts it to and from a Hashtable. FromObject turns each area table
 * into an entry through MessageAreaInfo.FromObject, and ToObject turns each entry back through its
 * own ToObject, keeping list order both ways.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetAreaListResponse : BaseMessage
    {
        public MessageGetAreaListResponse()
        {
            Result = 0;
            // A non-null default, so FromObject can Add areas and ToObject can loop without
            // checking.
            Areas = new List<MessageAreaInfo>();
            Flags = 0;
        }
        public MessageGetAreaListResponse(int result, List<MessageAreaInfo> areas, int flags)
        {
            Result = result;
            Areas = areas;
            Flags = flags;
        }
        public override string MessageName
        {
            get { return "get_area_list"; }
        }
        public override int Result
        {
            get; set;
        }
        /// <summary>
        /// エリア情報配列
        /// </summary>
        public List<MessageAreaInfo> Areas
        {
            get; set;
        }
        public int Flags
        {
            get; set;
        }
        public static MessageGetAreaListResponse FromObject(Hashtable rootObject)
        {
            var msg = new MessageGetAreaListResponse();
            if (rootObject.ContainsKey("result"))
            {
                if (rootObject["result"] is double)
                {
                    msg.Result = (int)((double)rootObject["result"]);
                }
            }
            if (rootObject.ContainsKey("areas"))
            {
                // If areas isn't an ArrayList, the list stays empty; non-Hashtable elements are
                // skipped, so five entries with one string among them give four areas.
                var arrayAreas = rootObject["areas"] as ArrayList;
                if (arrayAreas != null)
                {
                    foreach (var obj in arrayAreas)
                    {
                        var objAreas = obj as Hashtable;
                        if (objAreas != null)
                        {
                            msg.Areas.Add(MessageAreaInfo.FromObject(objAreas));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("flags"))
            {
                if (rootObject["flags"] is double)
                {
                    // Flags is truncated to int like the result, and nothing here interprets its
                    // bits.
                    msg.Flags = (int)((double)rootObject["flags"]);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("result", Result);
            var areas = new ArrayList();
            foreach (var obj in Areas)
            {
                // A null entry in Areas would throw a NullReferenceException here.
                areas.Add(obj.ToObject());
            }
            // Areas is added before flags, but Hashtable keys have no order, so the sequence of
            // these Add calls doesn't matter.
            rootObject.Add("areas", areas);
            rootObject.Add("flags", Flags);
            return rootObject;
        }
    }
}
