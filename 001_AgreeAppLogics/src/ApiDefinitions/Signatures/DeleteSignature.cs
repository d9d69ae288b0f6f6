/*
 * Request for deleting a stored electronic signature by its ID, paired with a reply that adds
 * nothing to ResponseBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Signatures
{
    public class DeleteSignatureRequest : RequestBase
    {
        /// <summary>
        /// 電子署名ID
        /// </summary>
        [JsonProperty("signature_id")]
        public string SignatureId { get; set; } = default!;
    }

    public class DeleteSignatureResponse : ResponseBase
    {
    }
}
