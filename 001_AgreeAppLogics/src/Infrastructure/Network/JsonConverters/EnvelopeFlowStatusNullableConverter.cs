/*
 * Maps a nullable EnvelopeFlowStatus to and from JSON. Reading parses the token text with
 * EnumHelper.TryParse. Writing keeps null as JSON null, emits the seven listed statuses as decimal
 * numbers in string form, and throws for any other value.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class EnvelopeFlowStatusNullableConverter : JsonConverter<EnvelopeFlowStatus?>
{
    public override EnvelopeFlowStatus? ReadJson(JsonReader reader, Type objectType, EnvelopeFlowStatus? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // A numeric token such as 4 is a boxed long whose text "4" is what gets parsed.
        return EnumHelper.TryParse<EnvelopeFlowStatus>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, EnvelopeFlowStatus? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is EnvelopeFlowStatus.WaitingForWorkflowApproval
         or EnvelopeFlowStatus.WaitingForSignature
         or EnvelopeFlowStatus.SignatureCompleted
         or EnvelopeFlowStatus.SignerDeclines
         or EnvelopeFlowStatus.FinalSignatureCompleted
         or EnvelopeFlowStatus.Deleted
         or EnvelopeFlowStatus.WorkflowReject)
        {
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
