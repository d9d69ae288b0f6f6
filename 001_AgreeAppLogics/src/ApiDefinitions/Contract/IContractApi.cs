/*
 * Contract-side Refit endpoints split into two interfaces: IContractApiLegacy generates a
 * TransLoginUrl, and IContractApi, which extends ISubContextRootServerApi, runs contract search.
 */
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Contract;

public interface IContractApiLegacy
{
    [Post("/sp/gmosign2/transLoginUrl/generate")]
    Task<IApiResponse<TransLoginUrlResponse>> GenerateTransLoginUrl([Body] TransLoginUrlRequest transLoginUrlRequest, CancellationToken cancellationToken);
}

public interface IContractApi : ISubContextRootServerApi
{
    /// <summary>
    /// Takes any ISearchRequest as the body, the same type IEnvelopeApi.SearchEnvelope takes, and
    /// sends ParallelInfo as query parameters.
    /// </summary>
    [Post("/sp/contract/search")]
    Task<IApiResponse<ContractSearchResponse>> SearchContract([Body] ISearchRequest contractSearchRequest, [Query] ParallelInfo parallelInfo, CancellationToken cancellationToken);
}
