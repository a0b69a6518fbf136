/*
 * Reply to get_pvp_areas: a result code plus PVP area entries, each parsed and serialised by
 * MessagePvpAreaInfo. FromObject appends to the list the default constructor creates, and ToObject
 * rebuilds an ArrayList of per-area tables in list order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetPvpAreasResponse : BaseMessage
	{
		public MessageGetPvpAreasResponse()
		{
			Result = 0;
			Areas = new List<MessagePvpAreaInfo>();
		}

		public MessageGetPvpAreasResponse(int result, List<MessagePvpAreaInfo> areas)
		{
			Result = result;
			Areas = areas;
		}

		public override string MessageName
		{
			get { return "get_pvp_areas"; }
		}

		public override int Result { get; set; }	// メッセージ結果

		public List<MessagePvpAreaInfo> Areas { get; set; }	// PVPエリア情報

		new public static MessageGetPvpAreasResponse FromObject(Hashtable rootObject)
		{
			MessageGetPvpAreasResponse message = new MessageGetPvpAreasResponse();

			// メッセージ結果
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}	// if

			// PVPエリア情報
			if (rootObject.ContainsKey("areas"))
			{
				// Entries keep their incoming order. A value that is not an ArrayList, or any
				// element that is not a Hashtable, is dropped, so [ {..}, 5, {..} ] gives two
				// areas.
				ArrayList areas = rootObject["areas"] as ArrayList;
				if (areas != null)
				{
					foreach (object subObject in areas)
					{
						Hashtable area = subObject as Hashtable;
						if (area != null)
						{
							message.Areas.Add(
								MessagePvpAreaInfo.FromObject(area)
							);
						}

					}	// foreach

				}	// if

			}	// if

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// メッセージ結果
			rootObject.Add("result", Result);

			// PVPエリア情報
			ArrayList areas = new ArrayList();

			// Areas must be non-null here; an empty list still writes an empty areas array.
			foreach (MessagePvpAreaInfo area in Areas)
			{
				areas.Add(
					area.ToObject()
				);
			}

			rootObject.Add("areas", areas);

			return rootObject;
		}
	}
}
