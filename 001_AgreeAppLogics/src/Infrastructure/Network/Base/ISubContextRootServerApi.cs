namespace AgreeApp.Logics.Infrastructure.Network.Base;

/// <summary>
/// Marks a Refit API served under the sub-context root (…/v1/api).
/// </summary>
public interface ISubContextRootServerApi
{
}
