/*
 * Converts the nullable upload-attachment flag for Newtonsoft.Json: ReadJson hands the token text
 * to EnumHelper, and WriteJson writes JSON null, one of the two known members as digits, or
 * throws.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the upload-attachment flag leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class UseUploadAttachmentNullableConverter : JsonConverter<UseUploadAttachment?>
{
    public override UseUploadAttachment? ReadJson(JsonReader reader, Type objectType, UseUploadAttachment? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<UseUploadAttachment>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, UseUploadAttachment? value, JsonSerializer serializer)
    {
        // Checking null first keeps value.Value below from being read on an empty nullable.
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is UseUploadAttachment.NotUseUploadAttachment or UseUploadAttachment.UseUploadAttachment)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Values other than the two members, such as an integer cast that names neither, end here.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
