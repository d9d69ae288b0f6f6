using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Contract
{
    /// <summary>
    /// SearchContract has the same shape as IEnvelopeService.SearchEnvelope: an ISearchRequest, a
    /// ParallelInfo and a token. TransLoginUrlGenerate takes no ParallelInfo.
    /// </summary>
    public interface IContractService
    {

        /// <summary>
        /// This is a generic method designed to facilitate the call to the Search contract operation.
        /// </summary>
        /// <param name="contractSearchRequest">A SearchRequest contains the required data for the Search contract operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a ContractSearchDto containing the search contract operation data.</returns>
        public Task<ContractSearchDto> SearchContract(ISearchRequest contractSearchRequest,
            ParallelInfo parallelInfo,
            CancellationToken cancellationToken);

        public Task<TransLoginUrlDto> TransLoginUrlGenerate(TransLoginUrlRequest transLoginUrlRequest,
            CancellationToken cancellationToken);
    }
}
