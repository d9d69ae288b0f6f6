/*
 * Request for the comments on an envelope, scoped to one signer by id and sign token. SearchType
 * is optional and stays null unless a caller sets it.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes
{
    public class EnvelopeSignerCommentRequest : RequestBase
    {
        [JsonProperty("envelope_id")]
        public string EnvelopeId { get; set; }

        [JsonProperty("envelope_signer_id")]
        public string EnvelopeSignerId { get; set; }

        [JsonProperty("envelope_sign_token")]
        public string EnvelopeSignToken { get; set; }

        [JsonProperty("search_type")]
        public EnvelopeCommentSearchType? SearchType { get; set; } = null;
    }
}
