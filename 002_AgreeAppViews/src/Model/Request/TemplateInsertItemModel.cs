using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request
{
    /// <summary>
    /// This is class for InsertItem item in document template
    /// </summary>
    public class TemplateInsertItemModel : BindableBase
    {
        public string InsertItemId { get; set; }
        public bool IsRequired { get; set; }
        public string Name { get; set; }
        private string _value;
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        /// <summary>
        /// This is set by the caller and is not recomputed when Value changes.
        /// </summary>
        private bool _containsUnsupportedCharacters; 
        /// <summary>
        /// <see langword="true"/> if the value conntains unsupported characters.
        /// </summary>
        public bool ContainsUnsupportedCharacters
        {
            get => _containsUnsupportedCharacters;
            set => SetProperty(ref _containsUnsupportedCharacters, value);
        }

        /// <summary>
        /// This is a shallow copy. Strings are shared, but they are immutable. The PropertyChanged
        /// delegate field is copied too, so the copy raises events to the original's handlers.
        /// </summary>
        public TemplateInsertItemModel Clone() => MemberwiseClone() as TemplateInsertItemModel;
    }
}
