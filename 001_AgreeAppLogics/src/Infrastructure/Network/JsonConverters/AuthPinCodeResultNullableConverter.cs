/*
 * Maps a nullable AuthPinCodeResult to and from JSON. Reading runs the token text through
 * EnumHelper.TryParse, and writing emits the member's number as a string.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class AuthPinCodeResultNullableConverter : JsonConverter<AuthPinCodeResult?>
{
    public override AuthPinCodeResult? ReadJson(JsonReader reader, Type objectType, AuthPinCodeResult? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<AuthPinCodeResult>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, AuthPinCodeResult? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null is not written as JSON null but as Invalid's number, so a missing result and an
            // explicit Invalid look the same on the wire.
            writer.WriteValue(AuthPinCodeResult.Invalid.ToString("d"));
            return;
        }

        // Only Invalid and Valid are writable; anything else throws.
        if (value is AuthPinCodeResult.Invalid or AuthPinCodeResult.Valid)
        {
            // "d" yields the decimal value, so a member valued 1 becomes "1".
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
