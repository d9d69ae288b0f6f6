/*
 * Event data pairing an Annotation with a SingturesChangedState value. Both are set once in the
 * constructor, with no null check, and have private setters.
 */
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views.Annotataions;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer
{
    namespace PdfViews
    {
        namespace PdfLibrarys.Views
        {
            public class SingturesChangedEventArgs : EventArgs
            {
                public Annotation Annotation { get; private set; }

                public SingturesChangedState State { get; private set; }

                public SingturesChangedEventArgs(Annotation annotation, SingturesChangedState state)
                {
                    Annotation = annotation;
                    State = state;
                }

            }
        }
    }
}
