/*
 * Converts a nullable SearchType for Newtonsoft.Json: incoming values are parsed from their text
 * by EnumHelper.TryParse, and outgoing ones are limited to GetListData and GetCountInfo.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class SearchTypeNullableConverter : JsonConverter<SearchType?>
{
    public override SearchType? ReadJson(JsonReader reader, Type objectType, SearchType? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<SearchType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SearchType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // A missing search type defaults to GetListData on the wire, written as the same
            // numeric string as an explicit GetListData.
            writer.WriteValue(SearchType.GetListData.ToString("d"));
            return;
        }
        if (value is SearchType.GetListData or SearchType.GetCountInfo)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only GetListData and GetCountInfo are written.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
