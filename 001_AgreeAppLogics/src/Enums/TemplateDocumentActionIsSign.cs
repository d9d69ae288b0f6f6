/*
 * Whether a template document action signs: 0 unsigned, 1 signed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum TemplateDocumentActionIsSign
    {
        Unsign = 0,
        Sign = 1,
    }
}
