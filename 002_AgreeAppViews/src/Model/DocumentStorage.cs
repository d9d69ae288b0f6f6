using AgreeApp.Views.Model.PreviewDocuments;

namespace AgreeApp.Views.Model;

/// <summary>
/// The imprints chosen while signing, shared by the preview and the imprint screens until the
/// signing ends.
/// </summary>
public class DocumentStorage
{
    public static DocumentStorage Instance { get; } = new();

    /// <summary>The imprint last chosen for a sign box.</summary>
    public SignImageModel SignImage { get; private set; }

    /// <summary>The text imprint made from the signer's name.</summary>
    public SignImageModel TextImprint { get; private set; }

    public void UpdateSignImage(SignImageModel signImage, bool isTextImprint)
    {
        if (isTextImprint)
            TextImprint = signImage;
        else
            SignImage = signImage;
    }

    /// <summary>Forgets the imprint chosen for the sign boxes.</summary>
    public void ResetBoxSign() => SignImage = null;

    public void Reset()
    {
        ResetBoxSign();
        TextImprint = null;
    }
}
