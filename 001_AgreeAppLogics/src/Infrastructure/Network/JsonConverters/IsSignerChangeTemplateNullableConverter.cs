/*
 * Converts nullable IsSignerChangeTemplate for Newtonsoft.Json. The token text goes to
 * EnumHelper.TryParse on read, and JSON null or NotAllow or Allow as a numeric string is written.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSignerChangeTemplateNullableConverter : JsonConverter<IsSignerChangeTemplate?>
{
    public override IsSignerChangeTemplate? ReadJson(JsonReader reader, Type objectType, IsSignerChangeTemplate? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // TryParse gets the token's string form, or null when the token is a JSON null.
        return EnumHelper.TryParse<IsSignerChangeTemplate>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSignerChangeTemplate? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // A missing value stays JSON null instead of defaulting to NotAllow.
            writer.WriteNull();
            return;
        }
        if (value is IsSignerChangeTemplate.NotAllow or IsSignerChangeTemplate.Allow)
        {
            // The underlying number is written as a JSON string, not the member name.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Values outside NotAllow or Allow throw.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
