using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignerChangeDto : DtoBase
    {
        /// <summary>
        /// The signer change reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public EnvelopeSignerChangeDto(EnvelopeSignerChangeResponse response) : base(response)
        {
        }
    }
}
