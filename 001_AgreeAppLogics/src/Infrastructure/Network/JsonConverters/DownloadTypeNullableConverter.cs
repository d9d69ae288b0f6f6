/*
 * Maps a nullable DownloadType to and from JSON. It parses the token text with EnumHelper.TryParse
 * and writes a value as its underlying number in string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class DownloadTypeNullableConverter : JsonConverter<DownloadType?>
{
    public override DownloadType? ReadJson(JsonReader reader, Type objectType, DownloadType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<DownloadType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, DownloadType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        // Only DataUriScheme and DownloadUrl are writable; anything else throws. Null stays JSON null.
        if (value is DownloadType.DataUriScheme or DownloadType.DownloadUrl)
        {
            // "d" gives the number, not the name, so DownloadUrl is sent as its numeric value in
            // quotes.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
