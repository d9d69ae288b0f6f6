/*
 * Maps a nullable PasswordExpired to and from JSON: reading hands the token's text to
 * EnumHelper.TryParse, while writing emits only NotExpired or Expired, as a JSON string holding
 * their decimal number.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class PasswordExpiredNullableConverter : JsonConverter<PasswordExpired?>
{
    public override PasswordExpired? ReadJson(JsonReader reader, Type objectType, PasswordExpired? existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        return EnumHelper.TryParse<PasswordExpired>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, PasswordExpired? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // A missing value goes out as NotExpired, so null does not survive a write-then-read
            // round trip.
            writer.WriteValue(PasswordExpired.NotExpired.ToString("d"));
            return;
        }
        if (value is PasswordExpired.NotExpired or PasswordExpired.Expired)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
