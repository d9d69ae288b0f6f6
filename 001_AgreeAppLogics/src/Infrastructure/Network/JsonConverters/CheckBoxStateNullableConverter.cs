/*
 * Maps a nullable CheckBoxState to and from JSON. It parses the token text with
 * EnumHelper.TryParse and writes Checked or UnChecked as their numbers in string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class CheckBoxStateNullableConverter : JsonConverter<CheckBoxState?>
{
    public override CheckBoxState? ReadJson(JsonReader reader, Type objectType, CheckBoxState? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // For a JSON null token reader.Value is null, so null text is what reaches TryParse.
        return EnumHelper.TryParse<CheckBoxState>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, CheckBoxState? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is CheckBoxState.Checked or CheckBoxState.UnChecked)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
