/*
 * Reads and writes nullable IsInpersonSignature for Newtonsoft.Json. The read side hands the token
 * text to EnumHelper.TryParse, and the write side emits No or Yes as digits.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsInpersonSignatureNullableConverter : JsonConverter<IsInpersonSignature?>
{
    public override IsInpersonSignature? ReadJson(JsonReader reader, Type objectType, IsInpersonSignature? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON null token has a null Value, so TryParse receives null rather than a string.
        return EnumHelper.TryParse<IsInpersonSignature>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsInpersonSignature? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null is sent as No, the same text as an explicit No.
            writer.WriteValue(IsInpersonSignature.No.ToString("d"));
            return;
        }
        if (value is IsInpersonSignature.No or IsInpersonSignature.Yes)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
