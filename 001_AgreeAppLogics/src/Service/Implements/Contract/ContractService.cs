/*
 * Wraps two REST clients for contract endpoints: search goes through one and login URL generation
 * through the other. Each request runs through CallWithRetry with the caller's cancellation token,
 * and the raw response is wrapped in a DTO.
 */
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Contract;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Implements.Contract
{
    public class ContractService : IContractService
    {
        readonly IRest<IContractApi> _contractApi;
        readonly IRest<IContractApiLegacy> _contractApiLegacy;

        public ContractService(IRest<IContractApi> contractApi, IRest<IContractApiLegacy> contractApiLegacy)
        {
            _contractApi = contractApi;
            _contractApiLegacy = contractApiLegacy;
        }

        public async Task<ContractSearchDto> SearchContract(ApiDefinitions.Share.ISearchRequest contractSearchRequest, ParallelInfo parallelInfo, CancellationToken cancellationToken)
        {
            var result = await _contractApi.CallWithRetry(api => api.SearchContract(contractSearchRequest, parallelInfo, cancellationToken), cancellationToken);
            return new ContractSearchDto(result);
        }

        public async Task<TransLoginUrlDto> TransLoginUrlGenerate(TransLoginUrlRequest transLoginUrlRequest, CancellationToken cancellationToken)
        {
            // Login URL generation uses the separate legacy client, not the one used for search.
            var result = await _contractApiLegacy.CallWithRetry(api => api.GenerateTransLoginUrl(transLoginUrlRequest, cancellationToken), cancellationToken);

            return new TransLoginUrlDto(result);
        }
    }
}
