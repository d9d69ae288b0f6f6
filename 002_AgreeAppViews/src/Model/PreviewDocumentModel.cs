using System.Collections.ObjectModel;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.PreviewDocuments;

namespace AgreeApp.Views.Model;

/// <summary>
/// What the preview holds for one document: its fields on the PDF and its checklist.
/// </summary>
public class PreviewDocumentModel
{
    public List<SignatureModel> SourceSignatures { get; set; } = new();

    public ObservableCollection<CheckListModel> CheckLists { get; set; } = new();

    public IsInvisibledSignature IsInvisibledSignature { get; set; }

    public VerificationUseType VerificationUseType { get; set; }
}
