using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;

namespace AgreeApp.Logics.Service.Interfaces.SamlAuthentication
{
    /// <summary>
    /// SAML認証サービスインターフェース
    /// </summary>
    public interface ISamlAuthenticationService
    {
        /// <summary>
        /// SAML認証リクエスト
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<SamlAuthDto> GetSamlAuthRequest(SamlAuthRequest request, CancellationToken token);
    }
}
