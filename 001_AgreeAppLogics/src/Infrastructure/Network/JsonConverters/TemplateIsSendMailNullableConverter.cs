/*
 * Converts the nullable template send-mail flag for Newtonsoft.Json, parsing token text through
 * EnumHelper and writing Send or DoNotSend as numeric strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template send-mail flag leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class TemplateIsSendMailNullableConverter : JsonConverter<TemplateIsSendMail?>
{
    public override TemplateIsSendMail? ReadJson(JsonReader reader, Type objectType, TemplateIsSendMail? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<TemplateIsSendMail>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, TemplateIsSendMail? value, JsonSerializer serializer)
    {
        // When called with null, the converter writes JSON null before any member check is made.
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is TemplateIsSendMail.Send or TemplateIsSendMail.DoNotSend)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Any value besides Send and DoNotSend stops serialization with this exception.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
