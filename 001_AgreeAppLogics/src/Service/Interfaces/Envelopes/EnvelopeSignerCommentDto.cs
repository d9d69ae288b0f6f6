using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignerCommentDto : DtoBase
    {
        /// <summary>
        /// Besides what DtoBase reads, the signer comment reply's result is passed through as Result.
        /// </summary>
        public EnvelopeSignerCommentDto(EnvelopeSignerCommentResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public EnvelopeSignerCommentResult Result { get; set; }
    }
}
