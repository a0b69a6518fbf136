/*
 * Holds the get_options response, which carries only the result value. That value is read from a
 * boxed double and written back as a boxed int.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetOptionsResponse : BaseMessage {
		public MessageGetOptionsResponse() {
			_Result = 0;
		}

		public MessageGetOptionsResponse(int result) {
			_Result = result;
		}

		public override string MessageName {
			get {
				return "get_options";
			}
		}

		int _Result;
		public override int Result {
			get {
				return _Result;
			}
			set {
				_Result = value;
			}
		}

		public static MessageGetOptionsResponse FromObject(Hashtable rootObject) {
			MessageGetOptionsResponse result = new MessageGetOptionsResponse();
			if(rootObject.ContainsKey("result")) {
				// A missing key or a value that is not a double leaves Result at 0, so a missing
				// result cannot be told apart from an explicit 0. A value of 2.7 becomes 2.
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			return result;
		}
	}
}
