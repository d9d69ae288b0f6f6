/*
 * Sends the two MyNumber registration requests through the Refit-based IRest client with retry,
 * and wraps each raw response in its DTO.
 */
using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.MyNumber;
using System;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Implements.MyNumber
{
    public class MyNumberService : IMyNumberService
    {
        /// <summary>
        /// Shared API client. Every call goes through its CallWithRetry wrapper.
        /// </summary>
        readonly IRest<IMyNumberApi> _myNumberApi;
        public MyNumberService(IRest<IMyNumberApi> myNumberApi)
        {
            _myNumberApi = myNumberApi;
        }

        /// <summary>
        /// 登録準備取得
        /// </summary>
        /// <param name="registrationReadyRequest"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<MyNumberRegistrationReadyDto> RegistrationReady(MyNumberRegistrationReadyRequest registrationReadyRequest, System.Threading.CancellationToken cancellationToken)
        {
            // The token goes to both the API call and CallWithRetry, so cancellation can stop the
            // request and any retrying. RetryMode.Confirm and the final flag are passed through
            // unchanged, and the awaited response is wrapped in MyNumberRegistrationReadyDto.
            return new MyNumberRegistrationReadyDto(await _myNumberApi.CallWithRetry(api => api.RegistrationReady(registrationReadyRequest, cancellationToken), cancellationToken, RetryMode.Confirm, true));
        }

        /// <summary>
        /// スマート公的個人認証サービスでの登録の依頼
        /// </summary>
        /// <param name="registrationResquest"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<MyNumberRegistrationDto> Registration(MyNumberRegistrationRequest registrationResquest, System.Threading.CancellationToken cancellationToken)
        {
            // Same call pattern as RegistrationReady, with the response wrapped in
            // MyNumberRegistrationDto.
            return new MyNumberRegistrationDto(await _myNumberApi.CallWithRetry(api => api.Registration(registrationResquest, cancellationToken), cancellationToken, RetryMode.Confirm, true));
        }
    }
}
