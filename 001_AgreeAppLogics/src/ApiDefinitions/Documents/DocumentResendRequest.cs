/*
 * Resends a document by document info id and its current token, giving the recipient's
 * organization, name, email and phone. The result returns a document_token, which callers can use
 * in place of the token they sent.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentResendRequest : RequestBase
{
    [JsonProperty("document_infos_id")]
    public string DocumentInfoId { get; set; }

    [JsonProperty("document_token")]
    public string DocumentToken { get; set; }

    [JsonProperty("organize_nm")]
    public string Organize { get; set; }

    [JsonProperty("name_nm")]
    public string Name { get; set; }

    [JsonProperty("email")]
    public string Email { get; set; }

    [JsonProperty("phone")]
    public string Phone { get; set; }
}

public class DocumentResendResponse : ResponseBase
{
    [JsonProperty("result")]
    public DocumentResendResult Result { get; set; }
}

public class DocumentResendResult
{
    [JsonProperty("document_token")]
    public string DocumentToken { get; set; }
}
