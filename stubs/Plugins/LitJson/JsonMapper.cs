// Stand-in for LitJson: JsonMapper.ToJson through System.Text.Json, public fields included.
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options);
		}
	}
}
