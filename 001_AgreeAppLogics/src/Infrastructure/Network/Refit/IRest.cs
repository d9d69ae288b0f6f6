using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Refit;

namespace AgreeApp.Logics.Infrastructure.Network.Refit
{
    /// <summary>
    /// CallWithRetry accepts only results deriving from ResponseBase. Token refresh stays on unless
    /// shouldRefreshToken is false, and the retry mode defaults to Confirm.
    /// </summary>
    public interface IRest<TApi>
    {
        /// <summary>
        /// This is a generic method designed to facilitate the invocation of any API call that returns an IApiResponse.
        /// </summary>
        /// <typeparam name="TResult">The type of the response data, which must derive from ResponseBase.</typeparam>
        /// <param name="taskFunction">A function that represents the task to be performed with the API.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a TResult containing the API response data.</returns>
        public Task<TResult> CallWithRetry<TResult>(Func<TApi, Task<IApiResponse<TResult>>> taskFunction, CancellationToken token, RetryMode retryMode = RetryMode.Confirm, bool skipNetworkError = false, bool modifyResponse = true, bool shouldRefreshToken = true) where TResult : ResponseBase;
    }

    /// <summary>
    /// The values are implicit (None 0, Warning 1, Confirm 2), so None is also default(RetryMode).
    /// </summary>
    public enum RetryMode
    {
        None,
        Warning,
        Confirm
    }
}
