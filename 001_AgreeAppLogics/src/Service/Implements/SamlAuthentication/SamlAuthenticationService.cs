/*
 * Requests SAML authentication data through the SAML API, with Confirm retry, and wraps the
 * response in a SamlAuthDto.
 */
using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.SamlAuthentication;

namespace AgreeApp.Logics.Service.Implements.SamlAuthentication;

public class SamlAuthenticationService : ISamlAuthenticationService
{
    private readonly IRest<ISamlAuthenticationApi> _samlAuthenticationApi;

   
    public SamlAuthenticationService(IRest<ISamlAuthenticationApi> samlAuthenticationApi)
    {
        _samlAuthenticationApi = samlAuthenticationApi;
    }

    public async Task<SamlAuthDto> GetSamlAuthRequest(SamlAuthRequest request, CancellationToken token)
    { 
        // Of the API calls in these services, only this one passes modifyResponse: false to
        // CallWithRetry.
        var response = await _samlAuthenticationApi.CallWithRetry(
            api => api.GetSamlAuthRequest(request, token), token, RetryMode.Confirm,
            modifyResponse: false);

        return new SamlAuthDto(response);
    }
}
