/*
 * Maps a nullable DocumentFlowStatus to and from JSON. The token text is parsed with
 * EnumHelper.TryParse. On write, null stays JSON null, the six listed statuses go out as decimal
 * values in string form, and any other value throws.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class DocumentFlowStatusNullableConverter : JsonConverter<DocumentFlowStatus?>
{
    public override DocumentFlowStatus? ReadJson(JsonReader reader, Type objectType, DocumentFlowStatus? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<DocumentFlowStatus>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, DocumentFlowStatus? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is DocumentFlowStatus.Unregistered or
            DocumentFlowStatus.RegistrationOnly or
            DocumentFlowStatus.UntilDocumentInformationRegistration or
            DocumentFlowStatus.UntilSigaturePositionRegistration or
            DocumentFlowStatus.Deleted or
            DocumentFlowStatus.Signed)
        {
            // A status whose underlying value is 5, for example, is written as "5".
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
