/*
 * Defines the "search_user" request, which holds one long user identifier, and its reply, which
 * holds a result code and one nested friend record. Each FromObject fills a default instance from
 * the matching keys, and each ToObject writes all fields back.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageSearchUserRequest : BaseMessage {
    public MessageSearchUserRequest() : base() {
      this.UserIdentifier = 0L;
    }

    public MessageSearchUserRequest(long userIdentifier) {
      this.UserIdentifier = userIdentifier;
    }

    public override string MessageName {
      get { return "search_user"; }
    }

    public long UserIdentifier { get; set; }

    public static MessageSearchUserRequest FromObject(Hashtable rootObject) {
      MessageSearchUserRequest message = new MessageSearchUserRequest();
      // The identifier passes through a double, so values above 2^53 can be changed by rounding
      // before the cast to long.
      if (rootObject.ContainsKey("user_identifier") && rootObject["user_identifier"] is double) {
        message.UserIdentifier = (long)(double)rootObject["user_identifier"];
      }
      return message;
    }

    public override Hashtable ToObject() {
      var rootObject = new Hashtable();
      rootObject.Add("user_identifier", this.UserIdentifier);
      return rootObject;
    }
  }

  public class MessageSearchUserResponse : BaseMessage {
    public MessageSearchUserResponse() : base() {
      this.Result = 0;
      // Friend starts as a new instance, so ToObject can call Friend.ToObject even if the reply
      // had no friend key.
      this.Friend = new MessageFriendInfo();
    }

    public MessageSearchUserResponse(int result, MessageFriendInfo friend) {
      this.Result = result;
      this.Friend = friend;
    }

    public override string MessageName {
      get { return "search_user"; }
    }

    public override int Result { get; set; }

    public MessageFriendInfo Friend { get; set; }

    public static MessageSearchUserResponse FromObject(Hashtable rootObject) {
      MessageSearchUserResponse message = new MessageSearchUserResponse();
      if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
        message.Result = (int)(double)rootObject["result"];
      }
      if (rootObject.ContainsKey("friend") && rootObject["friend"] is Hashtable) {
        // A friend value that is missing or is not a Hashtable keeps the default instance rather
        // than null.
        message.Friend = MessageFriendInfo.FromObject(rootObject["friend"] as Hashtable);
      }
      return message;
    }

    public override Hashtable ToObject() {
      var rootObject = new Hashtable();
      rootObject.Add("result", this.Result);
      rootObject.Add("friend", this.Friend.ToObject());
      return rootObject;
    }
  }

}
