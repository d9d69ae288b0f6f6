namespace AgreeApp.Logics.Infrastructure.Network.Base;

/// <summary>
/// Marks a Refit API that uses the long-timeout HttpClient.
/// </summary>
public interface ILongTimeApi
{
}
