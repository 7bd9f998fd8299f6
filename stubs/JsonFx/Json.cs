// Stand-in for the JsonFx asset: JsonReader/JsonWriter handing on to Newtonsoft.Json (public fields and properties).
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	public class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, JsonWriter.settings);
		}
	}

	public class JsonWriter
	{
		internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new Resolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Error,
		};

		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, settings);
		}

		// Engine objects are not data: left out of the JSON.
		class Resolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				if (typeof(UnityEngine.Object).IsAssignableFrom(p.PropertyType))
					p.Ignored = true;
				return p;
			}
		}
	}
}
