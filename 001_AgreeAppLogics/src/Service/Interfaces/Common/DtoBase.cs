using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.Service.Interfaces.Common;

/// <summary>
/// Carries the outcome of a call to the views: connection result, server status and message, and
/// when the response arrived.
/// </summary>
public abstract class DtoBase
{
    protected DtoBase(ResponseBase response)
    {
        ConnectionResult = response?.ConnectionResult ?? ConnectionResult.Failed;
        IsStatusOk = response?.IsStatusOk ?? false;
        Status = response?.Status;
        StatusCode = response?.StatusCode ?? 0;
        Description = response?.Message;
        ResponseTime = DateTime.Now;
    }

    public ConnectionResult ConnectionResult { get; set; }

    public bool IsStatusOk { get; set; }

    public string Status { get; set; }

    public int StatusCode { get; set; }

    public string Description { get; set; }

    public DateTime? ResponseTime { get; set; }
}
