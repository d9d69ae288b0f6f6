/*
 * Converts the nullable template document sign action for Newtonsoft.Json: ReadJson passes the
 * token text to EnumHelper, and WriteJson is restricted to Unsign and Sign.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template document sign action leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class TemplateDocumentActionIsSignNullableConverter : JsonConverter<TemplateDocumentActionIsSign?>
{
    public override TemplateDocumentActionIsSign? ReadJson(JsonReader reader, Type objectType, TemplateDocumentActionIsSign? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<TemplateDocumentActionIsSign>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, TemplateDocumentActionIsSign? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // Any other value, including an integer cast that names no member, goes on to the throw
        // instead of being written.
        if (value is TemplateDocumentActionIsSign.Unsign or TemplateDocumentActionIsSign.Sign)
        {
            // The value is known to be present here, so .Value is read and formatted as its
            // decimal digits in a JSON string.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
