using Prism.Mvvm;

namespace AgreeApp.Views.Model.DocumentManagement
{
    /// <summary>
    /// One status tile of the document list: the state it filters by (a DocumentState in ver1, a
    /// ContractStateGroup in ver2), its label and icon, and how many documents are in it.
    /// </summary>
    public class DocumentStatusModel : BindableBase
    {
        public object State { get; set; }

        public string StateDisplay { get; set; }

        public string Icon { get; set; }

        private int? _numberOfDocument;
        public int? NumberOfDocument
        {
            get => _numberOfDocument;
            set => SetProperty(ref _numberOfDocument, value);
        }
    }
}
