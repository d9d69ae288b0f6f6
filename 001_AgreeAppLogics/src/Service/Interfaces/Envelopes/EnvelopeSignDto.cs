/*
 * Wraps a sign response in DtoBase; it adds no members beyond the base constructor call.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignDto : DtoBase
    {
        public EnvelopeSignDto(EnvelopeSignResponse response) : base(response)
        {
        }
    }
}
