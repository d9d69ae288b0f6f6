/*
 * Reads the plan list answer: result, then plan_list, then records of id, category and name.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// Result is null when the body lacks result.
/// </summary>
public class PlanGetResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public PlanGetResult Result { get; set; }
}

/// <summary>
/// PlansList is null, not empty, when plan_list is missing.
/// </summary>
public class PlanGetResult
{
    /// <summary>
    /// ご利用プラン一覧
    /// </summary>
    [JsonProperty("plan_list")]
    public List<PlanRecord> PlansList { get; set; }
}

/// <summary>
/// Every field is a plain string. Ids stay text, and an unknown category passes through with no
/// enum check.
/// </summary>
public class PlanRecord
{
    /// <summary>
    /// プランID
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }
    
    /// <summary>
    /// プランカテゴリー
    /// </summary>
    [JsonProperty("plan_category")]
    public string PlanCategory { get; set; }
    
    /// <summary>
    /// プラン名
    /// </summary>
    [JsonProperty("plan_name")]
    public string PlanName { get; set; }
}
