using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Writes the created-at unit as its numeric string; null stays JSON null.
/// </summary>
public class CreatedAtFromUnitNullableConverter : JsonConverter<CreatedAtFromUnit?>
{
    public override CreatedAtFromUnit? ReadJson(JsonReader reader, Type objectType, CreatedAtFromUnit? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<CreatedAtFromUnit>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, CreatedAtFromUnit? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        // The check is a range, so any member declared between Day and Year by value passes, not
        // just named ones.
        if (value is >= CreatedAtFromUnit.Day and <= CreatedAtFromUnit.Year)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
