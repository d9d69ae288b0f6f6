/*
 * Maps a nullable DocumentType to and from JSON. Reading parses the token text through
 * EnumHelper.TryParse. Writing keeps null as JSON null and emits the decimal value as a string.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class DocumentTypeNullableConverter : JsonConverter<DocumentType?>
{
    public override DocumentType? ReadJson(JsonReader reader, Type objectType, DocumentType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON null token has no value, so null text is handed to TryParse.
        return EnumHelper.TryParse<DocumentType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, DocumentType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // Only the five document kinds are writable; anything else throws.
        if (value is DocumentType.Self or
            DocumentType.RealSeal or
            DocumentType.ContractSeal or
            DocumentType.Confirm or
            DocumentType.MyNumber)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
