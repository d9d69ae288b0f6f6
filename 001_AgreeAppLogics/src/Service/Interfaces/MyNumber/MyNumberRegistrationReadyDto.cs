using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.MyNumber
{
    public class MyNumberRegistrationReadyDto : DtoBase
    {
        /// <summary>
        /// The registration-ready reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public MyNumberRegistrationReadyDto(MyNumberRegistrationReadyResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public MyNumberRegistrationReadyResult Result { get; set; }
    }
}
