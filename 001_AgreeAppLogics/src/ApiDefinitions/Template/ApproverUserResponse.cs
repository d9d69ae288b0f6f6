/*
 * Shapes the JSON answer that lists workflow approvers for Newtonsoft.Json to fill through the
 * JsonProperty keys. The answer holds a workflow flag, then levels, and each level holds its
 * approvers.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// Result stays null when the body has no result key, so check it before reading the lists.
/// </summary>
public class ApproverUserResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public ApproverUserResult Result { get; set; }
}

/// <summary>
/// HierarchyList is null, not empty, when hierarchy_list is missing, because nothing initializes
/// it.
/// </summary>
public class ApproverUserResult
{
    /// <summary>
    /// ワークフローを利用するか否か
    /// </summary>
    [JsonProperty("is_workflow_setting")]
    public IsWorkflowSetting IsWorkflowSetting { get; set; }
    
    /// <summary>
    /// Json.NET keeps the array order as sent. HierarchyNo carries the level number itself, so sort
    /// by it rather than trusting the list position.
    /// </summary>
    [JsonProperty("hierarchy_list")]
    public List<HierarchyRecord> HierarchyList { get; set; }
}

/// <summary>
/// One workflow level.
/// </summary>
public class HierarchyRecord
{
    /// <summary>
    /// ワークフローの何段目か
    /// </summary>
    [JsonProperty("hierarchy_no")]
    public int HierarchyNo { get; set; }
    
    /// <summary>
    /// Null when a level has no approver_list key.
    /// </summary>
    [JsonProperty("approver_list")]
    public List<ApproverRecord> ApproverList { get; set; }
}

/// <summary>
/// IsWorkflow uses the same IsWorkflowSetting enum as the result-wide flag.
/// </summary>
public class ApproverRecord
{
    /// <summary>
    /// ユーザーID
    /// </summary>
    [JsonProperty("user_id")]
    public string UserId { get; set; }
    
    /// <summary>
    /// ユーザー名
    /// </summary>
    [JsonProperty("name_nm")]
    public string NameNm { get; set; }
    
    /// <summary>
    /// 部署
    /// </summary>
    [JsonProperty("division_nm")]
    public string DivisionNm { get; set; }
    
    /// <summary>
    /// メールアドレス
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; }
    
    /// <summary>
    /// ワークフローを利用するか否か
    /// </summary>
    [JsonProperty("is_workflow")]
    public IsWorkflowSetting IsWorkflow { get; set; }
}
