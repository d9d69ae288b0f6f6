/*
 * Refit endpoints to get, register and delete signatures. Each posts its request as JSON and
 * returns IApiResponse, so an error status is checked from the result rather than caught.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Signatures;

public interface ISignatureApi
{
    [Post("/sp/signature/get")]
    Task<IApiResponse<GetSignatureResponse>> GetSignature([Body] GetSignatureRequest request, CancellationToken token);

    [Post("/sp/signature/register")]
    Task<IApiResponse<SignatureRegisterReponse>> RegisterImprint([Body] SignatureRegisterRequest request, CancellationToken token);

    [Post("/sp/signature/delete")]
    Task<IApiResponse<DeleteSignatureResponse>> DeleteImprint([Body] DeleteSignatureRequest request, CancellationToken token);
}
