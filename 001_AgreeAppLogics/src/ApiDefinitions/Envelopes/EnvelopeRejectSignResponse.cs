/*
 * Response to RejectSign that adds nothing to ResponseBase.
 */
using Newtonsoft.Json;
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;
public class EnvelopeRejectSignResponse : ResponseBase
{
}
