/*
 * Bindable description of one attached file on the preview screen, holding its type, name, image,
 * Base64 content, size and selection state.
 */
using AgreeApp.Logics.Enums;
using Microsoft.Maui.Controls;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.PreviewDocuments
{
    public class AttachedFileModel : BindableBase
    {
        private FileType _fileType;

        public FileType FileType
        {
            get => _fileType;
            set => SetProperty(ref _fileType, value);
        }

        private string _fileName;

        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }

        private ImageSource _image;

        public ImageSource Image
        {
            get => _image;
            set => SetProperty(ref _image, value);
        }

        private string _base64Encode;

        public string Base64Encode
        {
            get => _base64Encode;
            set => SetProperty(ref _base64Encode, value);
        }

        private long _sizeFile;

        public long SizeFile
        {
            get => _sizeFile;
            set => SetProperty(ref _sizeFile, value);
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private bool _isAdd;

        public bool IsAdd
        {
            get => _isAdd;
            set => SetProperty(ref _isAdd, value);
        }

        /// <summary>
        /// Derived on each read: true only when IsAdd is false, no image is set and the type is
        /// PdfFile. The setters in this class raise notifications only under their own names, so a
        /// view bound here is not told when these inputs change.
        /// </summary>
        public bool IsPdfFile
        {
            get => IsAdd is false && Image is null && FileType == FileType.PdfFile;
        }

        /// <summary>
        /// MemberwiseClone copies field values, so the copy shares the ImageSource reference with
        /// the original.
        /// </summary>
        public AttachedFileModel ShallowCopy()
        {
            return this.MemberwiseClone() as AttachedFileModel;
        }
    }
}
