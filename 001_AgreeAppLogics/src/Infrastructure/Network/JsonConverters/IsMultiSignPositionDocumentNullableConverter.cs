/*
 * Converts nullable IsMultiSignPositionDocument for Newtonsoft.Json. Reading parses the token's
 * text with EnumHelper.TryParse, and writing emits SingleSignaturePosition or
 * MultipleSignaturePosition as a numeric string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsMultiSignPositionDocumentNullableConverter : JsonConverter<IsMultiSignPositionDocument?>
{
    public override IsMultiSignPositionDocument? ReadJson(JsonReader reader, Type objectType, IsMultiSignPositionDocument? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // reader.Value is the current token's raw value. EnumHelper.TryParse gets its string form,
        // or null for a JSON null.
        return EnumHelper.TryParse<IsMultiSignPositionDocument>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsMultiSignPositionDocument? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // A missing value falls back to SingleSignaturePosition.
            writer.WriteValue(IsMultiSignPositionDocument.SingleSignaturePosition.ToString("d"));
            return;
        }
        if (value is IsMultiSignPositionDocument.SingleSignaturePosition or IsMultiSignPositionDocument.MultipleSignaturePosition)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Values outside SingleSignaturePosition and MultipleSignaturePosition throw.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
