/*
 * A BoxView subclass whose constructor only loads its paired XAML markup.
 */
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Markup.Control.ExtendedElements;

public partial class LineSeparator : BoxView
{
    public LineSeparator()
    {
        InitializeComponent();
    }
}
