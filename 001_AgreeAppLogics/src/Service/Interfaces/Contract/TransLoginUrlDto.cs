using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Contract
{
    public class TransLoginUrlDto : DtoBase
    {
        /// <summary>
        /// Besides what DtoBase reads, the login URL reply's result is passed through as Result.
        /// </summary>
        public TransLoginUrlDto(TransLoginUrlResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public TransLoginUrlResult Result { get; set; }
    }
}
