/*
 * JSON exchanged when reading a workflow's state. The request names the workflow by id and token.
 * The response nests a result holding the current hierarchy number, a compilation flag and a list
 * of hierarchy levels. Each level lists its approvers, with each approver's decision, decision
 * time and comment.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Workflow;

public class WorkflowGetRequest : RequestBase
{
    [JsonProperty("workflow_id")]
    public string? WorkflowId { get; set; }

    [JsonProperty("workflow_token")]
    public string? WorkflowToken { get; set; }
}

public class WorkflowGetResponse : ResponseBase
{
    [JsonProperty("result")]
    public WorkflowGetResult? Result { get; set; }
}

public class WorkflowGetResult
{
    /// <summary>
    /// Nullable, so an absent or null value deserializes to null instead of 0.
    /// </summary>
    [JsonProperty("present_hierarchy_number")]
    public int? PresentHierachyNumber { get; set; }

    [JsonProperty("workflow_id")]
    public string? WorkflowId { get; set; }

    [JsonProperty("is_compilation")]
    public IsCompilation IsCompilation { get; set; }

    [JsonProperty("hierarchy_list")]
    public List<Hierachy>? HierachyList { get; set; }
}

public class Hierachy
{
    [JsonProperty("hierarchy_no")]
    public int HierachyNo { get; set; }

    [JsonProperty("approver_list")]
    public List<Approver>? ApproverList { get; set; }
}

public class Approver
{
    [JsonProperty("user_id")]
    public string? UserId { get; set; }

    [JsonProperty("workflow_token")]
    public string? WorkflowToken { get; set; }

    [JsonProperty("name_nm")]
    public string? Name { get; set; }

    [JsonProperty("organize_nm")]
    public string? Organize { get; set; }

    [JsonProperty("email")]
    public string? Email { get; set; }

    [JsonProperty("apply_datetime")]
    [JsonConverter(typeof(DateTimeNullableConverter), "yyyy-MM-ddTHH:mm:ss")]
    public DateTime? ApplyDateTime { get; set; }

    /// <summary>
    /// A non-nullable enum: when the key is absent, the property keeps the enum's default value.
    /// </summary>
    [JsonProperty("is_apply")]
    public WorkflowApplyStatus ApplyStatus { get; set; }

    [JsonProperty("comment")]
    public string? Comment { get; set; }
}
