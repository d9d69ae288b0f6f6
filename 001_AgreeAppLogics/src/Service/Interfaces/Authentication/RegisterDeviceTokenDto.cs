using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class RegisterDeviceTokenDto : DtoBase
{
    /// <summary>
    /// The device token registration reply carries no extra data beyond what DtoBase reads from the response.
    /// </summary>
    public RegisterDeviceTokenDto(RegisterDeviceTokenReponse response) : base(response)
    {
    }
}
