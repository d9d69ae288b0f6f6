using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Contract
{
    public class ContractSearchDto : DtoBase
    {
        /// <summary>
        /// The contract search reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public ContractSearchDto(ContractSearchResponse response) : base(response)
        {
        }
    }
}
