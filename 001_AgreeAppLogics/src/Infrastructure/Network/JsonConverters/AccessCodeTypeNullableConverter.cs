/*
 * Maps a nullable AccessCodeType to and from JSON. Reading passes the token's text to
 * EnumHelper.TryParse. Writing keeps null as JSON null, emits only NotSet, SenderOwnSetting or
 * SMSAutoIssuance, and throws for any other value.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class AccessCodeTypeNullableConverter : JsonConverter<AccessCodeType?>
{
    public override AccessCodeType? ReadJson(JsonReader reader, Type objectType, AccessCodeType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<AccessCodeType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, AccessCodeType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is AccessCodeType.NotSet
            or AccessCodeType.SenderOwnSetting
            or AccessCodeType.SMSAutoIssuance)
        {
            // ToString("d") gives the underlying number as text, so a member whose value is 2 is
            // written as the JSON string "2", not a bare number.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
