/*
 * Maps a nullable CreateAtFrom to and from JSON. Reading parses the token text via
 * EnumHelper.TryParse. Writing keeps null as JSON null and emits Week, HalfYear or Month as their
 * decimal values in string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class CreatedAtFromNullableConverter : JsonConverter<CreateAtFrom?>
{
    public override CreateAtFrom? ReadJson(JsonReader reader, Type objectType, CreateAtFrom? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A numeric token such as 3 arrives as a boxed long and becomes the text "3" before
        // parsing.
        return EnumHelper.TryParse<CreateAtFrom>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, CreateAtFrom? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        // Only Week, HalfYear and Month are writable; anything else throws.
        if (value is CreateAtFrom.Week or CreateAtFrom.HalfYear or CreateAtFrom.Month)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
