using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignerAttachmentDto : DtoBase
    {
        /// <summary>
        /// The signer attachment reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public EnvelopeSignerAttachmentDto(EnvelopeSignerAttachmentResponse response) : base(response)
        {
        }
    }
}
