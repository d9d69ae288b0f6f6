/*
 * Maps a nullable ContractState to and from JSON. Reading parses the token text with
 * EnumHelper.TryParse. Writing keeps null as JSON null, accepts only the ten listed states and
 * throws for anything else.
 */
using System;

using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

public class ContractStateNullableConverter : JsonConverter<ContractState?>
{
    public override ContractState? ReadJson(JsonReader reader, Type objectType, ContractState? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<ContractState>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, ContractState? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is ContractState.ApprovalRequired
         or ContractState.WaitingForApproval
         or ContractState.SignatureRequired
         or ContractState.WaitingForSignature
         or ContractState.SignatureDeclined
         or ContractState.ApprovalRejected
         or ContractState.Withdrawn
         or ContractState.SignatureExpired
         or ContractState.WaitingForProcessing
         or ContractState.SignatureComplete)
        {
            // Unlike the string produced by ToString("d"), this writes whatever
            // EnumHelper.EnumToInt returns, so the JSON value's type follows that helper.
            writer.WriteValue(EnumHelper.EnumToInt(value.Value));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
