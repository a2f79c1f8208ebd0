// Stand-in for Prime31's MiniJSON extension methods: toJson and dictionaryFromJson on top of MiniJSON.Json.
using System.Collections;
using System.Collections.Generic;

namespace Prime31
{
	public static class MiniJsonExtensions
	{
		public static string toJson(this IDictionary obj)
		{
			return MiniJSON.Json.Serialize(obj);
		}

		public static Dictionary<string, object> dictionaryFromJson(this string json)
		{
			return MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		}
	}
}
