/*
 * Wraps a login reply. DtoBase reads its status, and Result stays null when the reply is missing.
 */
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class LoginDto : DtoBase
{
    public LoginDto(LoginReponse response) : base(response)
    {
        Result = response?.Result;
    }

    public Result Result { get; set; }
}
