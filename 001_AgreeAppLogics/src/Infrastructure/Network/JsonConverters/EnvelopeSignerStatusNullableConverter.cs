/*
 * Maps a nullable EnvelopeSignerStatus to and from JSON. Reading parses the token text with
 * EnumHelper.TryParse, and writing emits the member's decimal value as a string.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class EnvelopeSignerStatusNullableConverter : JsonConverter<EnvelopeSignerStatus?>
{
    public override EnvelopeSignerStatus? ReadJson(JsonReader reader, Type objectType, EnvelopeSignerStatus? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // For a JSON null token reader.Value is null, so null text is what TryParse receives.
        return EnumHelper.TryParse<EnvelopeSignerStatus>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, EnvelopeSignerStatus? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        // Only these five statuses are writable; any other value throws. Null stays JSON null.
        if (value is EnvelopeSignerStatus.BeforeRequesting
         or EnvelopeSignerStatus.Signed
         or EnvelopeSignerStatus.Rejected
         or EnvelopeSignerStatus.Unopened
         or EnvelopeSignerStatus.Opened)
        {
            // A status with underlying value 3, for example, is written as the JSON string "3".
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
