/*
 * Reads nullable bools leniently from JSON and writes them back unchanged.
 */
using System;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class BooleanNullableConverter : JsonConverter<bool?>
{
    public override bool? ReadJson(JsonReader reader, Type objectType, bool? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON true has the text "True" and parses, as does the string "false" in any letter
        // case; "1", "yes" or a null token give null.
        if (bool.TryParse(reader.Value?.ToString(), out var result))
        {
            return result;
        }

        return null;
    }

    public override void WriteJson(JsonWriter writer, bool? value, JsonSerializer serializer)
    {
        writer.WriteValue(value);
    }
}
