using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Converts IsSpEnvelopeSign? to and from the digit string of its underlying value.
/// </summary>
public class IsSpEnvelopeSignNullableConverter : JsonConverter<IsSpEnvelopeSign?>
{
    public override IsSpEnvelopeSign? ReadJson(JsonReader reader, Type objectType, IsSpEnvelopeSign? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<IsSpEnvelopeSign>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsSpEnvelopeSign? value, JsonSerializer serializer)
    {
        // Writes JSON null for a missing value instead of falling back to NotASmartPhone.
        if (!value.HasValue)
        {
            writer.WriteNull();
            return;
        }
        if (value is IsSpEnvelopeSign.NotASmartPhone or IsSpEnvelopeSign.SmartPhone)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only NotASmartPhone or SmartPhone are written; anything else throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
