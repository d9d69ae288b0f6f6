/*
 * Maps a nullable DownloadCodeType to and from JSON. The token text is parsed with
 * EnumHelper.TryParse. On write, null stays JSON null while NotSet, SenderOwnSetting and
 * SMSAutoIssuance are written as their numbers in string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class DownloadCodeTypeNullableConverter : JsonConverter<DownloadCodeType?>
{
    public override DownloadCodeType? ReadJson(JsonReader reader, Type objectType, DownloadCodeType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<DownloadCodeType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, DownloadCodeType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is DownloadCodeType.NotSet
            or DownloadCodeType.SenderOwnSetting
            or DownloadCodeType.SMSAutoIssuance)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        // Any other value throws ArgumentOutOfRangeException, so serializing an object holding it
        // fails.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
