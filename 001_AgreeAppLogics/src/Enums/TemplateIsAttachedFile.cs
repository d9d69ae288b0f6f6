/*
 * Template attached-image choice using 1 and 2; the default 0 is unnamed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum TemplateIsAttachedFile
    {
        WithImageAttached = 1,
        WithoutImageAttached = 2,
    }
}
