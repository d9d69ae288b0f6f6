/*
 * Converts the nullable use-template flag for Newtonsoft.Json, reading through EnumHelper and
 * writing only Use or DoNotUse.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the use-template flag leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class UseTemplateNullableConverter : JsonConverter<UseTemplate?>
{
    public override UseTemplate? ReadJson(JsonReader reader, Type objectType, UseTemplate? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // The result of TryParse becomes the property value directly; existingValue is ignored.
        return EnumHelper.TryParse<UseTemplate>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, UseTemplate? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is UseTemplate.Use or UseTemplate.DoNotUse)
        {
            // Written as the member's number in string form, such as "1" rather than 1.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
