/*
 * Converts nullable sign image types between JSON tokens and enum values for Newtonsoft.Json:
 * ReadJson hands the token's text to EnumHelper, and WriteJson emits only the two listed members.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the sign image type leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class SignImageTypeNullableConverter : JsonConverter<SignImageType?>
{
    public override SignImageType? ReadJson(JsonReader reader, Type objectType, SignImageType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A JSON null token has a null Value, so TryParse gets a null string; its result is used
        // as it is, with no fallback to existingValue.
        return EnumHelper.TryParse<SignImageType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignImageType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        if (value is SignImageType.UserRegistered or SignImageType.ThisTimeOnly)
        {
            // The "d" format writes the underlying number as a string, so a member with value 2
            // goes out as "2", not 2.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
