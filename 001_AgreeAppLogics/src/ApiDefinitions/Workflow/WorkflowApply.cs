/*
 * JSON shapes for sending a decision on a workflow step. The request carries the workflow token,
 * an apply status and a comment, and the response wraps a result.
 */
using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Workflow;

public class WorkflowApplyRequest : RequestBase
{
    [JsonProperty("workflow_token")]
    public string? WorkflowToken { get; set; }

    [JsonProperty("is_apply")]
    public WorkflowApplyStatus ApplyStatus { get; set; }

    [JsonProperty("comment")]
    public string? Comment { get; set; }
}

public class WorkflowApplyResponse : ResponseBase
{
    [JsonProperty("result")]
    public WorkflowApplyResult? Result { get; set; }
}

/// <summary>
/// This class has no members, so Newtonsoft discards whatever fields the server sends under result.
/// </summary>
public class WorkflowApplyResult
{

}
