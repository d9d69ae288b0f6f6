using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignerCommentDto : DtoBase
    {
        /// <summary>
        /// The signer comment reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public EnvelopeSignerCommentDto(EnvelopeSignerCommentResponse response) : base(response)
        {
        }
    }
}
