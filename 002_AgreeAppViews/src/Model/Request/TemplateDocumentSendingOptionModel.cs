/*
 * Holds one document's send setting as bindable properties: its id and name, the offered options
 * and the chosen one.
 */
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;

public class TemplateDocumentSendingOptionModel : BindableBase
{
    private string _documentId;
    public string DocumentId
    {
        get => _documentId;
        set
        {
            SetProperty(ref _documentId, value);
        }
    }

    private string _documentName;
    public string DocumentName
    {
        get => _documentName;
        set
        {
            SetProperty(ref _documentName, value);
        }
    }

    private SendOptionModel _selectedSendSetting;
    public SendOptionModel SelectedSendSetting
    {
        get => _selectedSendSetting;
        set
        {
            SetProperty(ref _selectedSendSetting, value);
        }
    }

    private List<SendOptionModel> _sendSettings;
    /// <summary>
    /// SetProperty compares the list by reference, so adding to or removing from the same list
    /// raises no notification; assigning a new list does.
    /// </summary>
    public List<SendOptionModel> SendSettings
    {
        get => _sendSettings;
        set
        {
            SetProperty(ref _sendSettings, value);
        }
    }
}
