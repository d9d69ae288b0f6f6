using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class RefreshTokenDto : DtoBase
{
    public RefreshTokenDto(RefreshTokenResponse response) : base(response)
    {
        // Stays null when the reply is missing; callers read the new tokens from it.
        Result = response?.Result;
    }

    public RefreshTokenResult Result { get; set; }
}
