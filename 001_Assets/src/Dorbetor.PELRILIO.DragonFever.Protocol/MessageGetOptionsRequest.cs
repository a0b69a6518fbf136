/*
 * Carries a list of integer option types under get_options and converts it to and from a Hashtable
 * array stored under option_types.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetOptionsRequest : BaseMessage {
		public MessageGetOptionsRequest() {
			_OptionTypes = new List<int> ();
		}

		public MessageGetOptionsRequest(List<int> optionTypes) {
			_OptionTypes = optionTypes;
		}

		public override string MessageName {
			get {
				return "get_options";
			}
		}

		List<int> _OptionTypes;
		public List<int> OptionTypes {
			get {
				return _OptionTypes;
			}
			set {
				_OptionTypes = value;
			}
		}

		public static MessageGetOptionsRequest FromObject(Hashtable rootObject) {
			MessageGetOptionsRequest result = new MessageGetOptionsRequest();
			if(rootObject.ContainsKey("option_types")) {
				// Only entries boxed as double are kept, each truncated to int, so 2.0, "3", 4.0
				// gives 2 and 4. A missing key leaves the list empty.
				ArrayList array = rootObject["option_types"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						if(v is double) {
							result.OptionTypes.Add((int)(double)v);
						}
					}
				}
			}
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			// Copies the list into a new ArrayList. A null OptionTypes throws.
			result.Add("option_types", new ArrayList(OptionTypes));
			return result;
		}
	}
}
