/*
 * Converts DateTime? to and from JSON text in one fixed format given at construction, parsed and
 * written with the invariant culture. Text that does not fit the format reads as null.
 */
using System;
using System.Globalization;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class DateTimeNullableConverter : JsonConverter
{
    private readonly string _format;

    public DateTimeNullableConverter(string format)
    {
        _format = format;
    }

    /// <summary>
    /// Applies only to DateTime?, not to plain DateTime.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(DateTime?);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // The text must match _format exactly; any extra or missing part, or a null token, yields
        // null instead of an exception.
        if (!DateTime.TryParseExact(reader.Value?.ToString(), _format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
        {
            return null;
        }
        return result;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var date = (DateTime?) value;

        if (date == null || date == default)
        {
            writer.WriteNull();
            return;
        }

        // Formatting uses invariant culture, matching how values are read.
        writer.WriteValue(date.Value.ToString(_format, CultureInfo.InvariantCulture));
    }
}
