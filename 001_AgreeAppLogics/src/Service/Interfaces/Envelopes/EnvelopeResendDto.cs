/*
 * Wraps a resend response in DtoBase, adding no members of its own.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes;

public class EnvelopeResendDto : DtoBase
{
    public EnvelopeResendDto(EnvelopeResendResponse response) : base(response)
    {
    }
}
