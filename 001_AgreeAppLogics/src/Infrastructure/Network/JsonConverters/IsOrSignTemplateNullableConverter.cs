/*
 * Converts nullable IsOrSignTemplate for Newtonsoft.Json. Reading gives the token text to
 * EnumHelper.TryParse, and writing emits JSON null when there is no value, or And or Or as a
 * numeric string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsOrSignTemplateNullableConverter : JsonConverter<IsOrSignTemplate?>
{
    public override IsOrSignTemplate? ReadJson(JsonReader reader, Type objectType, IsOrSignTemplate? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsOrSignTemplate>(reader.Value?.ToString());
    }
 
    public override void WriteJson(JsonWriter writer, IsOrSignTemplate? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // No default member is substituted here, so the JSON leaves And versus Or unstated.
            writer.WriteNull();
            return;
        }
        if (value is IsOrSignTemplate.And or IsOrSignTemplate.Or)
        {
            // The "d" format writes the underlying number as a string, not the name.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Throws for any value other than And or Or.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
