/*
 * Single Refit POST to the SAML auth-request path, returning SamlAuthResponse inside IApiResponse.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.SamlAuthentication;

public interface ISamlAuthenticationApi
{
    [Post("/sp/saml/authRequest")]
    Task<IApiResponse<SamlAuthResponse>> GetSamlAuthRequest([Body] SamlAuthRequest request, CancellationToken token);
}
