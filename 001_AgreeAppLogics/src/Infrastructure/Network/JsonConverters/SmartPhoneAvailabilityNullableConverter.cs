/*
 * Converts nullable smartphone availability for Newtonsoft.Json: ReadJson turns the token into
 * text for EnumHelper, and WriteJson writes null for null, digits for the two known members, and
 * throws otherwise.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the smartphone availability leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class SmartPhoneAvailabilityNullableConverter : JsonConverter<SmartPhoneAvailability?>
{
    public override SmartPhoneAvailability? ReadJson(JsonReader reader, Type objectType, SmartPhoneAvailability? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<SmartPhoneAvailability>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SmartPhoneAvailability? value, JsonSerializer serializer)
    {
        // Null is checked first so that value.Value below is read only when a value is present.
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is SmartPhoneAvailability.NotAvailable or SmartPhoneAvailability.Available)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Reaching here means a value other than NotAvailable or Available, which this converter
        // refuses to write.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
