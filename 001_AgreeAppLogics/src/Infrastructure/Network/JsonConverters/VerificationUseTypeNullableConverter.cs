/*
 * Converts the nullable verification use type for Newtonsoft.Json: EnumHelper parses the token's
 * text on read, and on write NotRequested and Requested go out as numeric strings while any other
 * value throws.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the verification use type leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class VerificationUseTypeNullableConverter : JsonConverter<VerificationUseType?>
{
    public override VerificationUseType? ReadJson(JsonReader reader, Type objectType, VerificationUseType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON null gives a null Value and so a null string to TryParse; the result is returned
        // without consulting existingValue.
        return EnumHelper.TryParse<VerificationUseType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, VerificationUseType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is VerificationUseType.NotRequested or VerificationUseType.Requested)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
