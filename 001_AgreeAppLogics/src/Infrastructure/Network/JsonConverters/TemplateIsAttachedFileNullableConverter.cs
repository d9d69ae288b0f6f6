/*
 * Converts the nullable template attached-file flag for Newtonsoft.Json: ReadJson reads the token
 * as text through EnumHelper, and WriteJson writes null, one of two members as digits, or throws.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template attached-file flag leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class TemplateIsAttachedFileNullableConverter : JsonConverter<TemplateIsAttachedFile?>
{
    public override TemplateIsAttachedFile? ReadJson(JsonReader reader, Type objectType, TemplateIsAttachedFile? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // The parse result is returned as it is; existingValue plays no part, so a null result
        // clears the property.
        return EnumHelper.TryParse<TemplateIsAttachedFile>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, TemplateIsAttachedFile? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is TemplateIsAttachedFile.WithImageAttached or TemplateIsAttachedFile.WithoutImageAttached)
        {
            // The "d" format writes the member's underlying number as a JSON string, for example a
            // member with value 1 as "1".
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
