/*
 * Builds typed API clients and offers helpers for reporting failures. Init takes error, timeout
 * and default server-error texts plus accept and cancel button labels.
 */
using System;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Infrastructure.Network.Refit
{
    public interface IRestFactory
    {
        TApi Build<TApi>();

        void Init(string errorMessage, string timeoutMessage, string acceptButton,string cancelButton, string defaulServerErrorMsg);

        Task<bool> ConfirmOnMainThreadAsync(bool wasFailed, Uri apiEndpoint);

        string UriContractKey { get; }

        string DefaultServerErrorMessage { get; }
    }
}
