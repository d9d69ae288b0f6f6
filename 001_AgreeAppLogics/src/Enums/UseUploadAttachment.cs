/*
 * Whether upload attachments are used: 0 not used, 1 used.
 */
namespace AgreeApp.Logics.Enums
{
    public enum UseUploadAttachment
    {
        NotUseUploadAttachment = 0,
        UseUploadAttachment = 1,
    }
}
