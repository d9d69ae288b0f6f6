using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class LoginDto : DtoBase
{
    /// <summary>
    /// The login reply carries no extra data beyond what DtoBase reads from the response.
    /// </summary>
    public LoginDto(LoginReponse response) : base(response)
    {
    }
}
