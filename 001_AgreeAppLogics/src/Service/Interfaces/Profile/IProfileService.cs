using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Profile;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    /// <summary>
    /// ユーザー検索サービスインターフェース
    /// </summary>
    /// <remarks>
    /// User search service interface
    /// </remarks>
    public interface IProfileService
    {
        /// <summary>
        /// ユーザー情報一覧表示
        /// </summary>
        /// <remarks>
        /// User Information List Display
        /// </remarks>
        /// <returns></returns>
        Task<UserSearchDto> GetAllUsers(UserSearchRequest request, CancellationToken token);

        /// <summary>
        /// 個人情報更新
        /// </summary>
        /// <remarks>
        /// Personal information update
        /// </remarks>
        /// <returns></returns>
        Task<UserUpdateDto> UpdateUser(UserUpdateRequest request, CancellationToken token);

        /// <summary>
        /// PINコード認証
        /// </summary>
        /// <remarks>
        /// authPinCode
        /// </remarks>
        /// <returns></returns>
        Task<UserAuthPinCodeDto> AuthPinCode(UserAuthPinCodeRequest request, CancellationToken token);

        /// <summary>
        /// ユーザー情報削除
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<UserDeleteDto> DeleteUser(UserDeleteRequest request, CancellationToken token);

        /// <summary>
        /// アカウント削除
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<AccountDeleteDto> DeleteAccount(AccountDeleteRequest request, CancellationToken token);
    }
}
