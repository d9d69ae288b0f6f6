/*
 * Maps a nullable EnvelopeSearchStatus to and from JSON. It parses the token text through
 * EnumHelper.TryParse and writes Canceled, SignerDeclines or WorkflowRejected as their numbers in
 * string form.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class EnvelopeSearchStatusNullableConverter : JsonConverter<EnvelopeSearchStatus?>
{
    public override EnvelopeSearchStatus? ReadJson(JsonReader reader, Type objectType, EnvelopeSearchStatus? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<EnvelopeSearchStatus>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, EnvelopeSearchStatus? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            // Null becomes the number of SearchType.GetListData, taken from another enum, so the
            // output never holds JSON null for this field.
            writer.WriteValue(SearchType.GetListData.ToString("d"));
            return;
        }

        // Only Canceled, SignerDeclines and WorkflowRejected are writable; any other value throws.
        if (value is EnvelopeSearchStatus.Canceled
            or EnvelopeSearchStatus.SignerDeclines
            or EnvelopeSearchStatus.WorkflowRejected)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
