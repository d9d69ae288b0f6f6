/*
 * Bindable image entry whose selection marker string drives a visibility flag.
 */
using Microsoft.Maui.Controls;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.PreviewDocuments
{
    public class AttachedImageModel : BindableBase
    {
        private ImageSource _image;

        public ImageSource Image
        {
            get => _image;
            set => SetProperty(ref _image, value);
        }

        private string _imageSelected;

        public string ImageSelected
        {
            // Reading this getter also writes IsVisibleSelectBv: true only when the stored value
            // equals "choose_whiteBg", false for anything else, including null. The flag therefore
            // follows a new value only after the getter runs. The write goes through SetProperty,
            // so it raises its own notification when it changes.
            get
            {
                if(_imageSelected=="choose_whiteBg")
                {
                    IsVisibleSelectBv = true;
                }
                else
                {
                    IsVisibleSelectBv = false;
                }
                return _imageSelected;
            }
            set => SetProperty(ref _imageSelected, value);
        }

        private bool _isVisibleSelectBv;

        public bool IsVisibleSelectBv
        {
            get => _isVisibleSelectBv;
            set => SetProperty(ref _isVisibleSelectBv, value);
        }

        private bool _isAdd;

        public bool IsAdd
        {
            get => _isAdd;
            set => SetProperty(ref _isAdd, value);
        }
    }
}
