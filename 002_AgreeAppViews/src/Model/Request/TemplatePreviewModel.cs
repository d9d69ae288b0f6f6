/*
 * Holds one document preview's file path, name, loading flag and signature list as bindable
 * properties; the loading flag starts true.
 */
using AgreeApp.Views.Model.PreviewDocuments;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;

public class TemplatePreviewModel : BindableBase
{
    private string _filePath;
    public string FilePath
    {
        get => _filePath;
        set
        {
            SetProperty(ref _filePath, value);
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
    private bool _isLoading = true;
    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            SetProperty(ref _isLoading, value);
        }
    }

    private List<SignatureModel> _sourceSignature = new();
    public List<SignatureModel> SourceSignature
    {
        get => _sourceSignature;
        set
        {
            SetProperty(ref _sourceSignature, value);
        }
    }
    /// <summary>
    /// Swaps in an empty list and then the original one, because SetProperty ignores a second
    /// assignment of the same reference; the two changes make bindings reread the list after its
    /// items were changed in place.
    /// </summary>
    public void RaisePropertyChangeSourceSignature()
    {
        var sourceList = SourceSignature;
        SourceSignature = new List<SignatureModel>();
        SourceSignature = sourceList;
    }
}
