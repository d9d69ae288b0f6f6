/*
 * Shows one template document passed as KeyTemplateDocument. LoadAsync sets the title and builds
 * the field overlays with CreateFields against the request's signers. It then downloads the file
 * and ends the loading state. CreateFields is internal static because the signature position page
 * also uses it for every document of the request.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.Model.Request;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 文書プレビュー: one template document (/sp/template/getDocument) with its signature fields.
/// </summary>
public class TemplatePreviewPageViewModel : TemplateRequestViewModelBase
{
    private TemplateDetailResult.DocumentListRecord _document;

    public TemplatePreviewPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    public TemplatePreviewModel Preview { get; } = new();

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        _document = parameters.GetValue<TemplateDetailResult.DocumentListRecord>("KeyTemplateDocument");
        await base.InitializeAsync(parameters);
    }

    public override async Task LoadAsync()
    {
        // Nothing loads without a document, and IsLoading keeps its value.
        if (_document == null)
            return;
        Title = Preview.DocumentName = _document.DocumentName;
        // With no request there are no signers, so every field shows no name and a transparent
        // background.
        Preview.SourceSignature = CreateFields(_document, Request?.Signers);
        Preview.FilePath = await GetDocumentFileAsync(_document.TemplateDocumentsId);
        // Loading ends only after the file path is set.
        Preview.IsLoading = false;
    }

    /// <summary>
    /// The signature fields of every signer on a document, coloured by the signer when known.
    /// </summary>
    internal static List<SignatureModel> CreateFields(TemplateDetailResult.DocumentListRecord document, IList<TemplateSignerModel> signers) =>
        (document.DocumentSignersList ?? new()).SelectMany(documentSigner => (documentSigner.SignFieldsList ?? new()).Select(field =>
        {
            // Signers are matched by SignerId. With no match, the title is empty and the
            // background transparent.
            var signer = signers?.FirstOrDefault(s => s.SignerId == documentSigner.SignerId);
            // Free text, checkbox and calendar fields keep their own types, and any other type is
            // drawn as signature and seal. The rectangle is built from start and end points: start
            // (10, 20) and end (110, 70) give a 100 by 50 box at 10, 20.
            return new SignatureModel
            {
                Type = field.SigningFieldType switch
                {
                    TemplateSignType.Freetext => SignatureType.FreeText,
                    TemplateSignType.Checkbox => SignatureType.CheckBox,
                    TemplateSignType.Calendar => SignatureType.Date,
                    _ => SignatureType.SignatureAndSeal,
                },
                IndexPage = field.PageNo,
                Location = new Rect(field.PointStartX, field.PointStartY, field.PointEndX - field.PointStartX, field.PointEndY - field.PointStartY),
                Title = signer?.Name ?? string.Empty,
                Placeholder = field.PlaceholderText ?? string.Empty,
                ContentBackgroundColor = signer?.CorrespondentSignerColor ?? Microsoft.Maui.Graphics.Colors.Transparent,
            };
        })).ToList();
}
