/*
 * First step of the registration pair. The request sends a document info ID, a signer ID and a
 * public key ID. The reply returns an error code and the mynumber_order_queues ID. That ID is what
 * MyNumberRegistrationRequest must send back in the next step.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;


namespace AgreeApp.Logics.ApiDefinitions.MyNumber;

public class MyNumberRegistrationReadyRequest : RequestBase
{
    /// <summary>
    /// ドキュメント情報ID
    /// </summary>
    [JsonProperty("document_infos_id")]
    public string DocumentInfoId { get; set; } = default!;

    /// <summary>
    /// サイナーID
    /// </summary>
    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    /// <summary>
    /// 公開鍵ID
    /// </summary>
    [JsonProperty("pk")]
    public string Pk { get; set; } = default!;
}

public class MyNumberRegistrationReadyResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public MyNumberRegistrationReadyResult Result { get; set; } = default!;
}

/// <summary>
/// Both values are declared non-nullable with default!, so a reply that omits either still leaves
/// it null at runtime.
/// </summary>
public class MyNumberRegistrationReadyResult
{
    /// <summary>
    /// エラーコード
    /// </summary>
    [JsonProperty("ac")]
    public string Ac { get; set; } = default!;

    /// <summary>
    /// mynumber_order_queuesテーブルのID
    /// </summary>
    [JsonProperty("mynumber_order_queues_id")]
    public string MyNumberOrderQueuesId { get; set; } = default!;
}
