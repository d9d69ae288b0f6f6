/*
 * Reads and writes nullable IsPayment for Newtonsoft.Json. It parses the token text with
 * EnumHelper.TryParse and writes NotSettled or Settled as digits.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsPaymentNullableConverter : JsonConverter<IsPayment?>
{
    public override IsPayment? ReadJson(JsonReader reader, Type objectType, IsPayment? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsPayment>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsPayment? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // A missing value is sent as NotSettled, the same text as an explicit NotSettled.
            writer.WriteValue(IsPayment.NotSettled.ToString("d"));
            return;
        }
        if (value is IsPayment.NotSettled or IsPayment.Settled)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Throws for any other value, such as a number cast to IsPayment.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
