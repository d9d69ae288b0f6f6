using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeUpdateStatusDto : DtoBase
    {
        /// <summary>
        /// The update-status reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public EnvelopeUpdateStatusDto(EnvelopeUpdateStatusResponse response) : base(response)
        {
        }
    }
}
