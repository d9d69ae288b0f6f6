using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template sign field type; an unknown code keeps the existing value.
/// Writes it as its numeric string.
/// </summary>
public class TemplateSignTypeConverter : JsonConverter<TemplateSignType>
{
    public override TemplateSignType ReadJson(JsonReader reader, Type objectType, TemplateSignType existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<TemplateSignType>(reader.Value?.ToString()) ?? existingValue;
    }

    public override void WriteJson(JsonWriter writer, TemplateSignType value, JsonSerializer serializer)
    {
        if (value is TemplateSignType.Image
            or TemplateSignType.Freetext
            or TemplateSignType.Checkbox
            or TemplateSignType.Calendar)
        {
            writer.WriteValue(value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
