/*
 * Single Refit POST for the driver-license format check. It is placed under ILongTimeApi and sends
 * ParallelInfo as query parameters alongside the JSON body.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

public interface IEnvelopeLicenseFormatCheckApi : ILongTimeApi
{
    [Post("/sp/envelope/licenseFormatCheck")]
    Task<IApiResponse<EnvelopeLicenseFormatCheckResponse>> CheckDriverLicenseFormat([Body] EnvelopeLicenseFormatCheckRequest licenseFormatCheckRequest, [Query] ParallelInfo parallelInfo, CancellationToken cancellationToken);
}
