/*
 * Converts the non-nullable template fill field type for Newtonsoft.Json; unlike the nullable
 * converters it has no null branch, and ReadJson falls back to existingValue when EnumHelper
 * yields null.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template fill field type; an unknown code keeps the existing value.
/// Writes it as its numeric string.
/// </summary>
public class TemplateFillTypeConverter : JsonConverter<TemplateFillFieldType>
{
    public override TemplateFillFieldType ReadJson(JsonReader reader, Type objectType, TemplateFillFieldType existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // When TryParse gives null, existingValue is returned, so whatever the target already held
        // survives an unrecognized code instead of being overwritten.
        return EnumHelper.TryParse<TemplateFillFieldType>(reader.Value?.ToString()) ?? existingValue;
    }

    public override void WriteJson(JsonWriter writer, TemplateFillFieldType value, JsonSerializer serializer)
    {
        // Seven members are accepted; any other value, such as an integer cast that names no
        // member, throws below.
        if (value is TemplateFillFieldType.Image
            or TemplateFillFieldType.Freetext
            or TemplateFillFieldType.Checkbox
            or TemplateFillFieldType.DocumentEmbededText
            or TemplateFillFieldType.DocumentEmbededCheckbox
            or TemplateFillFieldType.DocumentEmbeddedLabel
            or TemplateFillFieldType.DocumentEmbeddedCalendar)
        {
            // The "d" format writes the underlying number as text, for example "3" for a member
            // whose value is 3.
            writer.WriteValue(value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
