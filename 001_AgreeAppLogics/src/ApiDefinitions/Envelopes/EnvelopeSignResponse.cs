/*
 * Reply to the sign request. It declares no members beyond what ResponseBase maps.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes
{
    public class EnvelopeSignResponse : ResponseBase
    {
    }
}
