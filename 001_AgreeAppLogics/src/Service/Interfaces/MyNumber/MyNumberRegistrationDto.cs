using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.MyNumber
{
    public class MyNumberRegistrationDto : DtoBase
    {
        /// <summary>
        /// The registration reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public MyNumberRegistrationDto(MyNumberRegistrationResponse response) : base(response)
        {
        }
    }
}
