/*
 * Reads and writes nullable IsSignReason for Newtonsoft.Json. It parses the token text with
 * EnumHelper.TryParse and writes No or Yes as digits.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsSignReasonCheckUseNullableConverter : JsonConverter<IsSignReason?>
{
    public override IsSignReason? ReadJson(JsonReader reader, Type objectType, IsSignReason? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsSignReason>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSignReason? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // Null is written as No, so it cannot be told apart from an explicit No.
            writer.WriteValue(IsSignReason.No.ToString("d"));
            return;
        }
        if (value is IsSignReason.No or IsSignReason.Yes)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Any value other than No or Yes throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
