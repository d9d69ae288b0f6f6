namespace AgreeApp.Views;

/// <summary>
/// Navigation parameter keys shared by the signature pad and the screens around it. Each value is
/// the key's own name, the same literal other screens use.
/// </summary>
public static class ParameterKey
{
    public const string KeyTedToSignaturePad = nameof(KeyTedToSignaturePad);
    public const string KeyRequireUpdateDefaultImprint = nameof(KeyRequireUpdateDefaultImprint);
    public const string KeyFromImprintSelectedDocInPerson = nameof(KeyFromImprintSelectedDocInPerson);
    public const string KeyPushSignaturePadPageInPerson = nameof(KeyPushSignaturePadPageInPerson);
    public const string KeyPreviewDocumentEditSignImage = nameof(KeyPreviewDocumentEditSignImage);
    public const string KeyFromToSignaturePad = nameof(KeyFromToSignaturePad);
    public const string KeySignatureToSelectId = nameof(KeySignatureToSelectId);
    public const string KeySignatureToSelectFileName = nameof(KeySignatureToSelectFileName);
    public const string KeyImprintToSelectId = nameof(KeyImprintToSelectId);
}
