/*
 * Turns a contract search reply into a contract list and a count, with an empty list when no
 * result came back.
 */
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Contract
{
    public class ContractSearchDto : DtoBase
    {
        public ContractSearchDto(ContractSearchResponse response) : base(response)
        {
            ContractList = response?.Result?.ContractList ?? new List<ContractSearch>();
            // -1 marks that no count came back, which keeps it apart from a real count of zero.
            Count = response?.Result?.Count ?? -1;
        }

        public List<ContractSearch> ContractList { get; set; }

        public int Count { get; set; }
    }
}
