/*
 * Converts a nullable SignFieldRequried for Newtonsoft.Json: reading passes the token's text to
 * EnumHelper.TryParse, and writing turns NotRequried or Requried into a string of its decimal
 * number.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class SignedFieldRequriedNullableConverter : JsonConverter<SignFieldRequried?>
{
    public override SignFieldRequried? ReadJson(JsonReader reader, Type objectType, SignFieldRequried? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<SignFieldRequried>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, SignFieldRequried? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null is written as JSON null rather than a default, so an unset value stays distinct
            // from an explicit NotRequried on the wire.
            writer.WriteNull();
            return;
        }
        if (value is SignFieldRequried.NotRequried or SignFieldRequried.Requried)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only NotRequried and Requried are written; anything else throws.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
