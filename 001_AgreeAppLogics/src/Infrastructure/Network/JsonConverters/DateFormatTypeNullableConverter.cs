/*
 * Maps a nullable DateFormatType to and from JSON. It parses the token text with
 * EnumHelper.TryParse and writes the numeric value as a string.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class DateFormatTypeNullableConverter : JsonConverter<DateFormatType?>
{
    public override DateFormatType? ReadJson(JsonReader reader, Type objectType, DateFormatType? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<DateFormatType>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, DateFormatType? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null is kept as JSON null rather than replaced by a format.
            writer.WriteNull();
            return;
        }

        // Range check: every value from YearMonthDay through MonthDayYearEN is accepted, so enum order
        // matters.
        if (value is >= DateFormatType.YearMonthDay and <= DateFormatType.MonthDayYearEN)
        {
            // Only values lying numerically between the two bounds get here. For example, if the
            // bounds were 0 and 3, then 2 would pass and 4 would throw.
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
