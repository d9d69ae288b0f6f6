/*
 * Wraps a reject-sign response; the base constructor does all the work, since no members are
 * added.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes;

public class EnvelopeRejectSignDto : DtoBase
{
    public EnvelopeRejectSignDto(EnvelopeRejectSignResponse response) : base(response)
    {
    }
}
