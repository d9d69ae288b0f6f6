using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignerAttachmentDto : DtoBase
    {
        /// <summary>
        /// Besides what DtoBase reads, the signer attachment reply's result is passed through as Result.
        /// </summary>
        public EnvelopeSignerAttachmentDto(EnvelopeSignerAttachmentResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public EnvelopeSignerAttachmentResult Result { get; set; }
    }
}
