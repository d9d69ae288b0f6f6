/*
 * Converts nullable IsTwoFactorAuth for Newtonsoft.Json. Reading hands the token text to
 * EnumHelper.TryParse, and writing emits JSON null, or NotRequired or Required as a numeric
 * string.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class IsTwoFactorAuthNullableConverter : JsonConverter<IsTwoFactorAuth?>
{
    public override IsTwoFactorAuth? ReadJson(JsonReader reader, Type objectType, IsTwoFactorAuth? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // For a JSON null token, reader.Value is null, so TryParse receives null.
        return EnumHelper.TryParse<IsTwoFactorAuth>(reader.Value?.ToString());
    }
    
    public override void WriteJson(JsonWriter writer, IsTwoFactorAuth? value, JsonSerializer serializer)
    {
        if (!value.HasValue)
        {
            // No value is written as JSON null, so it is not taken as NotRequired.
            writer.WriteNull();
            return;
        }
        if (value is IsTwoFactorAuth.NotRequired or IsTwoFactorAuth.Required)
        {
            // The member's number is written as text, not its name.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        // Only NotRequired or Required pass; other cast numbers throw.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
