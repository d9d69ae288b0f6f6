/*
 * Describes one field placed on a document page, with its position, page index, colors, texts,
 * font sizes and an optional image or main signature info. The constructor gives the strings an
 * empty value, the location a zero rectangle and the colors Transparent, and sets both font sizes
 * to 10. FormatDateType starts as YearMonthDayJP. Copy builds a new instance from a subset of
 * these properties.
 */
using System;
using AgreeApp.Logics.Enums;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace AgreeApp.Views.Model.PreviewDocuments
{
    public class SignatureModel
    {
        public string Id { get; set; }

        /// <summary>
        /// Signer or date or signImage.
        /// </summary>
        public SignatureType Type { get; set; }

        public Rect Location { get; set; }

        public int IndexPage { get; set; }

        public Color TitleBackgroundColor { get; set; }

        public Color ContentBackgroundColor { get; set; }

        public string Title { get; set; }

        public string Placeholder { get; set; }

        public string Content { get; set; }

        public Color TitleColor { get; set; }

        public Color ContentColor { get; set; }

        public double TitleFontSize { get; set; }

        public double ContentFontSize { get; set; }

        public bool IsCalendar { get; set; }

        public bool IsMultiline { get; set; }

        public ImageSource Source { get; set; }

        public bool Checked { get; set; }

        public double BorderWidth { get; set; }

        public SignImageModel MainSignatureInfo { get; set; }

        public bool Show { get; set; }

        public DateFormatType FormatDateType { get; set; } = DateFormatType.YearMonthDayJP;

        public bool? IsReadOnly { get; set; }

        public SignatureModel()
        {
            this.Id = string.Empty;
            this.Location = new Rect(0,0, 0, 0);
            this.TitleBackgroundColor = Colors.Transparent;
            this.Title = string.Empty;
            this.Placeholder = string.Empty;
            this.Content = string.Empty;
            this.TitleColor = Colors.Transparent;
            this.ContentColor = Colors.Transparent;
            this.TitleFontSize = 10;
            this.ContentFontSize = 10;
            this.ContentColor = Colors.Transparent;
            this.ContentBackgroundColor = Colors.Transparent;
        }

        /// <summary>
        /// Copies only the members listed. Placeholder, Content, IsCalendar, Checked, BorderWidth
        /// and IsReadOnly are not carried over, so they keep their constructor or type defaults,
        /// for example an empty Content and a null IsReadOnly. Location is a Rect struct and is
        /// copied by value, while the Color objects, Source and MainSignatureInfo are references
        /// shared with the original. A null argument throws NullReferenceException.
        /// </summary>
        public static SignatureModel Copy(SignatureModel signatureModel)
        {
            return new SignatureModel()
            {
                Id = signatureModel.Id,
                Type = signatureModel.Type,
                IndexPage = signatureModel.IndexPage,
                TitleBackgroundColor = signatureModel.TitleBackgroundColor,
                ContentBackgroundColor = signatureModel.ContentBackgroundColor,
                Title = signatureModel.Title,
                TitleColor = signatureModel.TitleColor,
                ContentColor = signatureModel.ContentColor,
                Source = signatureModel.Source,
                Show = signatureModel.Show,
                ContentFontSize = signatureModel.ContentFontSize,
                Location =  signatureModel.Location,
                TitleFontSize = signatureModel.TitleFontSize,
                MainSignatureInfo = signatureModel.MainSignatureInfo,
                IsMultiline = signatureModel.IsMultiline,
                FormatDateType = signatureModel.FormatDateType,
            };
        }
    }
}
