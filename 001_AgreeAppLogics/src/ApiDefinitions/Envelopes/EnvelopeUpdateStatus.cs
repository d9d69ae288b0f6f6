/*
 * Request that sets one signer's sign status on an envelope, identified by envelope id, signer id
 * and sign token. The matching reply declares no members beyond ResponseBase.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes
{
    public class EnvelopeUpdateStatusResponse : ResponseBase
    {
    }
    public class EnvelopeUpdateStatusResquest : RequestBase
    {
        [JsonProperty("envelope_id")]
        public string EnvelopeId { get; set; }

        [JsonProperty("envelope_signer_id")]
        public string EnvelopeSignerId { get; set; }

        [JsonProperty("envelope_sign_token")]
        public string EnvelopeSignToken { get; set; }

        [JsonProperty("sign_status")]
        public EnvelopeSignerStatus SignStatus { get; set; }
    }
}
