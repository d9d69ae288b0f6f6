/*
 * Data for one signature image choice; ShallowCopy returns a MemberwiseClone, so the copy shares
 * the SignImage reference and string values with the original.
 */
using AgreeApp.Logics.Enums;
using Microsoft.Maui.Controls;

namespace AgreeApp.Views.Model.PreviewDocuments
{
    public class SignImageModel
    {
        public SignImageType Type { get; set; }

        public string SignId { get; set; }

        public ImageSource SignImage { get; set; }

        public bool IsMainSignature { get; set; }

        public string TypeSelectImage { get; set; }

        public string TextCreationImprint { get; set; }

        public bool IsOrientationVertical { get; set; }

        public string HandwrittenData { get; set; }

        public SignImageModel ShallowCopy()
        {
            return this.MemberwiseClone() as SignImageModel;
        }
    }
}
