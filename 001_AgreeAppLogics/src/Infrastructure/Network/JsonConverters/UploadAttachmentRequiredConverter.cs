/*
 * Converts the nullable upload-attachment requirement for Newtonsoft.Json: ReadJson parses the
 * token text with EnumHelper, and WriteJson writes Optional or Required as digits in a string and
 * throws on any other value.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the upload-attachment requirement leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class UploadAttachmentRequiredConverter : JsonConverter<UploadAttachmentRequired?>
{
    public override UploadAttachmentRequired? ReadJson(JsonReader reader, Type objectType, UploadAttachmentRequired? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // Number and string tokens both arrive here as text, so 1 and "1" are handed to TryParse
        // the same way.
        return EnumHelper.TryParse<UploadAttachmentRequired>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, UploadAttachmentRequired? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is UploadAttachmentRequired.Optional or UploadAttachmentRequired.Required)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
