/*
 * Envelope signing endpoint, kept in its own interface under ILongTimeApi, like the document sign
 * call in IDocumentSignetApi.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

public interface IEnvelopeSignApi : ILongTimeApi
{
    [Post("/sp/envelope/sign")]
    Task<IApiResponse<EnvelopeSignResponse>> SignEnvelope([Body] EnvelopeSignRequest envelopeSignRequest, CancellationToken cancellationToken);
}
