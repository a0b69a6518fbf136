/*
 * Carries the mission detail request and converts it to and from a Hashtable: three int selectors,
 * a helper identifier, a leader value and a list of formation values, the last three held as
 * longs. FromObject keeps the defaults of 0 and an empty list unless a key holds a double, which
 * it casts to int or long by truncation. ToObject writes all six keys and copies Formations into
 * an ArrayList.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：ミッションの詳細情報を取得
  /// </summary>
  public class MessageGetMissionDetailRequest : BaseMessage
  {
    public MessageGetMissionDetailRequest() : base()
    {
      MissionId = (int)0;
      MissionType = (int)0;
      EventType = (int)0;
      HelperIdentifier = (long)0;
      Leader = (long)0;
      Formations = new List<long>();
    }

    /// <summary>
    /// Formations is stored by reference, not copied, and a null list makes ToObject throw when the
    /// ArrayList is built.
    /// </summary>
    public MessageGetMissionDetailRequest(
      int missionId,
      int missionType,
      int eventType,
      long helperIdentifier,
      long leader,
      List<long> formations
    ) : base()
    {
      MissionId = missionId;
      MissionType = missionType;
      EventType = eventType;
      HelperIdentifier = helperIdentifier;
      Leader = leader;
      Formations = formations;
    }

    public override string MessageName
    {
      get { return "get_mission_detail"; }
    }

    public int MissionId
    {
      get;
      set;
    }

    public int MissionType
    {
      get;
      set;
    }

    public int EventType
    {
      get;
      set;
    }

    public long HelperIdentifier
    {
      get;
      set;
    }

    public long Leader
    {
      get;
      set;
    }

    public List<long> Formations
    {
      get;
      set;
    }

    public static MessageGetMissionDetailRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMissionDetailRequest();

      if (rootObject.ContainsKey("mission_id") && rootObject["mission_id"] is double)
      {
        message.MissionId = (int)((double)rootObject["mission_id"]);
      }

      if (rootObject.ContainsKey("mission_type") && rootObject["mission_type"] is double)
      {
        message.MissionType = (int)((double)rootObject["mission_type"]);
      }

      if (rootObject.ContainsKey("event_type") && rootObject["event_type"] is double)
      {
        message.EventType = (int)((double)rootObject["event_type"]);
      }

      if (rootObject.ContainsKey("helper_identifier") && rootObject["helper_identifier"] is double)
      {
        // The value passes through double, which cannot hold every integer above 2^53
        // (9007199254740992), so an identifier such as 9007199254740993 arrives as
        // 9007199254740992.
        message.HelperIdentifier = (long)((double)rootObject["helper_identifier"]);
      }

      if (rootObject.ContainsKey("leader") && rootObject["leader"] is double)
      {
        message.Leader = (long)((double)rootObject["leader"]);
      }

      if (rootObject.ContainsKey("formations"))
      {
        var source_formations = rootObject["formations"] as ArrayList;
        if (source_formations != null)
        {
          foreach (var arrayItem in source_formations)
          {
            // Elements that are not doubles are skipped, so [10.0, "a", 30.0] yields Formations
            // {10, 30}, and later positions shift down.
            if (arrayItem is double)
            {
              message.Formations.Add((long)((double)arrayItem));
            }
          }
        }
      }

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      rootObject.Add("mission_id", MissionId);
      rootObject.Add("mission_type", MissionType);
      rootObject.Add("event_type", EventType);
      // All six keys are written even when their values are zero, so a table built here never
      // lacks a field.
      rootObject.Add("helper_identifier", HelperIdentifier);
      rootObject.Add("leader", Leader);
      rootObject.Add("formations", new ArrayList(Formations));

      return rootObject;
    }
  }
}
