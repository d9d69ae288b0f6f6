/*
 * Converts the nullable workflow apply status for Newtonsoft.Json, parsing token text through
 * EnumHelper and writing three members as numeric strings.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Infrastructure.Network.JsonConverters;

/// <summary>
/// Reads the workflow apply status leniently; writes it as its numeric string. Null stays JSON null.
/// </summary>
public class WorkflowApplyStatusNullableConverter : JsonConverter<WorkflowApplyStatus?>
{
    public override WorkflowApplyStatus? ReadJson(JsonReader reader, Type objectType, WorkflowApplyStatus? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        return EnumHelper.TryParse<WorkflowApplyStatus>(reader.Value?.ToString());
    }

    public override void WriteJson(JsonWriter writer, WorkflowApplyStatus? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        // Rejected, Approved and ApprovalRequired are the only values written; anything else, such
        // as an integer cast that names no member, reaches the throw.
        if (value is WorkflowApplyStatus.Rejected
            or WorkflowApplyStatus.Approved
            or WorkflowApplyStatus.ApprovalRequired)
        {
            // The "d" format yields the underlying number as text, so a member with value 2 is
            // written as "2".
            writer.WriteValue(value.Value.ToString("d"));
            return;
        }
        throw new ArgumentOutOfRangeException(nameof(value));
    }
}
