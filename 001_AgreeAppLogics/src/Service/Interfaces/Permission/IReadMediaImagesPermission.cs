namespace AgreeApp.Logics.Service.Interfaces.Permission;

/// <summary>
/// The read-media-images permission that replaces StorageRead from Android API 33.
/// </summary>
public interface IReadMediaImagesPermission : IExtendPermission
{
}
