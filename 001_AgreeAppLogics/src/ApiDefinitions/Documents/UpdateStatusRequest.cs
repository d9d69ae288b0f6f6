/*
 * Sets a signing order status on a document by document info id; the response adds nothing beyond
 * ResponseBase.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class UpdateStatusResponse : ResponseBase
{

}

public class UpdateStatusResquest : RequestBase
{
    [JsonProperty("document_infos_id")]
    public string DocumentInfosId { get; set; }

    [JsonProperty("sign_order_status")]
    public SignedStatus SignOrderStatus { get; set; }
}
