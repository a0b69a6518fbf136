/*
 * Converts a pvp area record, made of an id, a name, two bgm ids and a background image string,
 * between typed properties and the Hashtable form used by the message layer. FromObject copies
 * each key only when its value has the expected boxed type: double for numbers and string for
 * text. ToObject writes all five keys unconditionally.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessagePvpAreaInfo.
	/// <summary>
	/// <para>Pvp area info</para>
	public class MessagePvpAreaInfo : BaseMessage
	{
		public MessagePvpAreaInfo()
			:base()
		{
			this.PvpAreaId = 0;
			// Name and BackgroundImage start as empty strings, so FromObject on a payload lacking
			// them gives empty text rather than null.
			this.Name = string.Empty;
			this.BgmId = 0;
			this.BgmBossId = 0;
			this.BackgroundImage = string.Empty;
		}
		
		public MessagePvpAreaInfo(int pvpAreaId, string name, int bgmId, int bgmBossId, string backgroundImage)
			:base()
		{
			this.PvpAreaId = pvpAreaId;
			this.Name = name;
			this.BgmId = bgmId;
			this.BgmBossId = bgmBossId;
			this.BackgroundImage = backgroundImage;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "pvp_area_info";
			}
		}

		public int PvpAreaId { get; set; }
		
		public string Name { get; set; }
		
		public int BgmId { get; set; }
		
		public int BgmBossId { get; set; }
		
		public string BackgroundImage { get; set; }
		
		/// <summary>
		/// Creates MessagePvpAreaInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessagePvpAreaInfo FromObject(Hashtable rootObject)
		{
			MessagePvpAreaInfo obj = new MessagePvpAreaInfo();
			if (rootObject.ContainsKey("pvp_area_id") && rootObject["pvp_area_id"] is double)
			{
				obj.PvpAreaId = (int)(double)rootObject["pvp_area_id"];
			}
			
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				// A name sent as a number, or as null, fails the string test and leaves Name empty
				// rather than being converted.
				obj.Name = (string)rootObject["name"];
			}
			
			if (rootObject.ContainsKey("bgm_id") && rootObject["bgm_id"] is double)
			{
				// Fractional ids are truncated toward zero, so 5.0 and 5.9 both give 5.
				obj.BgmId = (int)(double)rootObject["bgm_id"];
			}
			
			if (rootObject.ContainsKey("bgm_boss_id") && rootObject["bgm_boss_id"] is double)
			{
				obj.BgmBossId = (int)(double)rootObject["bgm_boss_id"];
			}
			
			if (rootObject.ContainsKey("background_image") && rootObject["background_image"] is string)
			{
				obj.BackgroundImage = (string)rootObject["background_image"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessagePvpAreaInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("pvp_area_id", this.PvpAreaId);
			
			// Name is written as it stands, so a null set through the constructor or setter is
			// stored as a null value under the key.
			rootObject.Add("name", this.Name);
			
			rootObject.Add("bgm_id", this.BgmId);
			
			rootObject.Add("bgm_boss_id", this.BgmBossId);
			
			rootObject.Add("background_image", this.BackgroundImage);
			
			return rootObject;
		}
	}
}
