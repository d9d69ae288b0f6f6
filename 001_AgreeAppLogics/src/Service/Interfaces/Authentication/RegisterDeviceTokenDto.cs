/*
 * Wraps a device token registration reply. DtoBase reads its status, and Result stays null when no
 * reply arrived.
 */
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class RegisterDeviceTokenDto : DtoBase
{
    public RegisterDeviceTokenDto(RegisterDeviceTokenReponse response) : base(response)
    {
        Result = response?.Result;
    }

    public ResultDeviceTokenReponse Result { get; set; }
}
