/*
 * Request and response for the registration step that sends a signature result together with the
 * holder's name, sex, date of birth and address. The request is keyed by the mynumber_order_queues
 * ID that MyNumberRegistrationReadyResult returns, so the ready call must come first. The reply's
 * result is empty.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.MyNumber;

/// <summary>
/// All fields, DateOfBirth included, are plain strings, so any date formatting has to be done
/// before the request is built.
/// </summary>
public class MyNumberRegistrationRequest : RequestBase
{
    /// <summary>
    /// mynumber_order_queuesテーブルのID
    /// </summary>
    [JsonProperty("mynumber_order_queues_id")]
    public string MyNumberOrderQueuesId { get; set; } = default!;

    /// <summary>
    /// 署名結果
    /// </summary>
    [JsonProperty("sig")]
    public string Sig { get; set; } = default!;

    /// <summary>
    /// 氏名
    /// </summary>
    [JsonProperty("bearer_full_name")]
    public string FullName { get; set; } = default!;

    /// <summary>
    /// 性別
    /// </summary>
    [JsonProperty("bearer_sex")]
    public string Sex { get; set; } = default!;

    /// <summary>
    /// 生年月日
    /// </summary>
    [JsonProperty("bearer_date_of_birth")]
    public string DateOfBirth { get; set; } = default!;

    /// <summary>
    /// 住所
    /// </summary>
    [JsonProperty("bearer_address")]
    public string Address { get; set; } = default!;
}

public class MyNumberRegistrationResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public MyNumberRegistrationResult Result { get; set; } = default!;
}

public class MyNumberRegistrationResult
{}
