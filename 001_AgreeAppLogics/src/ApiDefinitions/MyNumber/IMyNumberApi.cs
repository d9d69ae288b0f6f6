/*
 * Two Refit POST endpoints, registrationReady and registration. Each returns IApiResponse, so a
 * failed status is read from the result rather than caught.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.MyNumber;
public interface IMyNumberApi
{
    [Post("/sp/mynumber/registrationReady")]
    Task<IApiResponse<MyNumberRegistrationReadyResponse>> RegistrationReady([Body] MyNumberRegistrationReadyRequest registrationReadyRequest, CancellationToken cancellationToken);

    [Post("/sp/mynumber/registration")]
    Task<IApiResponse<MyNumberRegistrationResponse>> Registration([Body] MyNumberRegistrationRequest registrationRequest, CancellationToken cancellationToken);
}
