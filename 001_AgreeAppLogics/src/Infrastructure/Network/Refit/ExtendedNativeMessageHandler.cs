using System.Diagnostics;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Infrastructure.Network.Refit;

/// <summary>
/// Runs beforeSend ahead of each request, turns a request that outlasted Timeout into a
/// TimeoutException, and stores the request Uri in any exception's Data under the contract key so
/// RestApiWrapper can name the endpoint in its retry prompt.
/// </summary>
public class ExtendedNativeMessageHandler : HttpClientHandler
{
    private readonly string _uriContractKey;
    private readonly ILogService _logService;
    private readonly Func<Uri, HttpRequestMessage, Task> _beforeSend;

    public ExtendedNativeMessageHandler(string uriContractKey, ILogService logService, Func<Uri, HttpRequestMessage, Task> beforeSend)
    {
        _uriContractKey = uriContractKey;
        _logService = logService;
        _beforeSend = beforeSend;
    }

    public bool ShouldHandlingRetry { get; set; }

    public TimeSpan? Timeout { get; set; }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var stopwatch = Stopwatch.StartNew();
        try
        {
            await _beforeSend(request.RequestUri, request);
            return await base.SendAsync(request, cancellationToken);
        }
        catch (OperationCanceledException ex) when (Timeout.HasValue && stopwatch.Elapsed >= Timeout.Value)
        {
            _logService?.Log(ex.Message, nameof(SendAsync));
            var timeoutException = new TimeoutException(ex.Message, ex);
            timeoutException.Data[_uriContractKey] = request.RequestUri;
            throw timeoutException;
        }
        catch (Exception ex)
        {
            ex.Data[_uriContractKey] = request.RequestUri;
            throw;
        }
    }
}
