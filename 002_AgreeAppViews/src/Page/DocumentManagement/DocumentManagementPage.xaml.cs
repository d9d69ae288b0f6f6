using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.DocumentManagement;
using Prism.Ioc;

namespace AgreeApp.Views.Page.DocumentManagement;

public partial class DocumentManagementPage : PageBase
{
    public DocumentManagementPage()
    {
        InitializeComponent();
        listDocuments.ItemTemplate = new DataTemplate(new DocumentItemTemplate().LoadDataTemplate);
    }

    /// <summary>
    /// A row tap opens that document's detail.
    /// </summary>
    private void OnDocumentTapped(object sender, ItemTappedEventArgs e)
    {
        (BindingContext as DocumentManagementPageViewModel)?.ItemTappedCommand.Execute(e.Item as Model.DocumentManagementModel);
    }

    /// <summary>
    /// A row coming into view; the last one loads the next page.
    /// </summary>
    private void OnDocumentAppearing(object sender, ItemVisibilityEventArgs e)
    {
        (BindingContext as DocumentManagementPageViewModel)?.ItemAppearingCommand.Execute(e.Item as Model.DocumentManagementModel);
    }

    /// <summary>
    /// Counts of three digits or more get a smaller font so they fit the status tile.
    /// </summary>
    private void LabelNumberDocumentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Label.Text) && sender is Label label)
            label.FontSize = DynamicSize.CalculateSize(label.Text?.Length > 2 ? 28 : 40);
    }
}
