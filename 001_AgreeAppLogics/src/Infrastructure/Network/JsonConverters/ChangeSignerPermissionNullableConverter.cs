/*
 * Maps a nullable ChangeSignerPermission to and from JSON. The token's text goes through
 * EnumHelper.TryParse, and on write null stays JSON null while only Allow or DoNotAllow are
 * accepted.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class ChangeSignerPermissionNullableConverter : JsonConverter<ChangeSignerPermission?>
{
    public override ChangeSignerPermission? ReadJson(JsonReader reader, Type objectType, ChangeSignerPermission? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<ChangeSignerPermission>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, ChangeSignerPermission? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is ChangeSignerPermission.Allow or ChangeSignerPermission.DoNotAllow)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        // Any other value, including a number cast to the enum that names no member, throws
        // ArgumentOutOfRangeException instead of being sent.
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
