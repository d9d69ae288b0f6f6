using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Contract
{
    public class TransLoginUrlDto : DtoBase
    {
        /// <summary>
        /// The login URL reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public TransLoginUrlDto(TransLoginUrlResponse response) : base(response)
        {
        }
    }
}
