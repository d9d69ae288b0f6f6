/*
 * Describes one checklist item and derives the colors and label a view uses for it from Obligatory
 * and ItemType. Obligatory and ItemType are plain auto properties, and the derived getters raise
 * no notification of their own. A change to either after binding shows only if something else
 * refreshes the view. IsVaild is the only property here that raises change notifications.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Graphics;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.PreviewDocuments
{
    public class CheckListModel : BindableBase
    {
        public string HasCodeKey { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public bool Obligatory { get; set; }

        public ItemCheckListType ItemType { get; set; }

        public Color TitleTextColor
        {
            get
            {
                Color result;
                if (Obligatory)
                {
                    result = Styles.Colors.HotTextColor;
                }
                else
                {
                    result = Styles.Colors.NormalTextColor;
                }
                return result;
            }
        }

        public Color DescriptionTextColor
        {
            get
            {
                Color result;
                if (Obligatory)
                {
                    result = Styles.Colors.HotTextColor;
                }
                else
                {
                    result = Styles.Colors.TextColorBlack;
                }
                return result;
            }
        }

        private bool _isVaild;

        public bool IsVaild
        {
            get => _isVaild;
            set
            {
                SetProperty(ref _isVaild, value);
            }
        }

        /// <summary>
        /// SigningDateAutomatic takes precedence over Obligatory: an automatic signing-date item
        /// gets TextColorSignaturePage even when it is obligatory. Otherwise obligatory items use
        /// HotTextColor and the rest use PrimaryColor.
        /// </summary>
        public Color InfomationBackgroundColor
        {
            get
            {
                Color result;
                if (ItemType == ItemCheckListType.SigningDateAutomatic)
                {
                    result = Styles.Colors.TextColorSignaturePage;
                }
                else if (Obligatory)
                {
                    result = Styles.Colors.HotTextColor;
                }
                else
                {
                    result = Styles.Colors.PrimaryColor;
                }
                return result;
            }
        }

        /// <summary>
        /// Uses the same precedence as InfomationBackgroundColor: the automatic text first, then
        /// required for obligatory items and optional for the rest.
        /// </summary>
        public string TextInfomation { get => ItemType == ItemCheckListType.SigningDateAutomatic ? AppResources.TextAutomatic : (Obligatory ? AppResources.TextRequired : AppResources.TextOptional); }
    }
}
