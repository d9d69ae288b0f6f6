/*
 * Converts the nullable template document show action for Newtonsoft.Json: reading goes through
 * EnumHelper with the token as text, and writing accepts only NoDisplay or Display.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the template document show action leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class TemplateDocumentActionIsShowNullableConverter : JsonConverter<TemplateDocumentActionIsShow?>
{
    public override TemplateDocumentActionIsShow? ReadJson(JsonReader reader, Type objectType, TemplateDocumentActionIsShow? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON null token has a null Value, so TryParse receives null; its result, null or not,
        // replaces existingValue.
        return EnumHelper.TryParse<TemplateDocumentActionIsShow>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, TemplateDocumentActionIsShow? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is TemplateDocumentActionIsShow.NoDisplay or TemplateDocumentActionIsShow.Display)
        {
            // ToString("d") gives the number behind the member as text, so the JSON holds a string
            // such as "0" rather than a number.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
