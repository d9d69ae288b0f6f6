/*
 * Answer to the mail send call. Its result type declares no fields, so only the inherited
 * ResponseBase members carry data.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Verification;

public class MailSendResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public MailSendResult Result { get; set; }
}

/// <summary>
/// Empty, so any keys inside result are ignored when read.
/// </summary>
public class MailSendResult
{
}
