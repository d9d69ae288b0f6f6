/*
 * Whether a template document action is displayed: 0 hidden, 1 displayed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum TemplateDocumentActionIsShow
    {
        NoDisplay = 0,
        Display = 1,
    }
}
