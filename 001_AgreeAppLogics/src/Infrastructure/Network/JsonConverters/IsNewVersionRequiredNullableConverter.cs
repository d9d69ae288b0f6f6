/*
 * Handles nullable IsNewVersionRequired for Newtonsoft.Json. The token's text goes to
 * EnumHelper.TryParse on read, and Optional or Required are written as numeric strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsNewVersionRequiredNullableConverter : JsonConverter<IsNewVersionRequired?>
{
    public override IsNewVersionRequired? ReadJson(JsonReader reader, Type objectType, IsNewVersionRequired? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsNewVersionRequired>(reader.Value?.ToString());
    }
 
    public override void WriteJson(JsonWriter writer, IsNewVersionRequired? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null is written as Optional, so a missing value and an explicit Optional produce the
            // same JSON.
            writer.WriteValue(IsNewVersionRequired.Optional.ToString("d"));
            return;
        }
        if (value is IsNewVersionRequired.Optional or IsNewVersionRequired.Required)
        {
            writer.WriteValue(value.Value.ToString("d"));
            // "d" yields the underlying number, written as a JSON string.
            return;
        }
        // Only Optional and Required pass the pattern, and every other enum value throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
