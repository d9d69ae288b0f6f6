/*
 * Converts a nullable RequestTemplateIsChangeable for Newtonsoft.Json, reading through
 * EnumHelper.TryParse on the token's text and writing No or Yes as a JSON string holding the
 * enum's decimal number, via ToString("d").
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class RequestTemplateIsChangeableNullableConverter : JsonConverter<RequestTemplateIsChangeable?>
{
    public override RequestTemplateIsChangeable? ReadJson(JsonReader reader, Type objectType, RequestTemplateIsChangeable? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<RequestTemplateIsChangeable>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, RequestTemplateIsChangeable? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null falls back to No, so an unset flag is sent exactly like an explicit No.
            writer.WriteValue(RequestTemplateIsChangeable.No.ToString("d"));
            return;
        }
        if (value is RequestTemplateIsChangeable.No or RequestTemplateIsChangeable.Yes)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
