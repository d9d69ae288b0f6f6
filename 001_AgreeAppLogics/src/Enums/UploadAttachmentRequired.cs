/*
 * Upload attachment requirement: 0 optional, 1 required.
 */
namespace AgreeApp.Logics.Enums
{
    public enum UploadAttachmentRequired
    {
        Optional = 0,

        Required = 1,
    }
}
