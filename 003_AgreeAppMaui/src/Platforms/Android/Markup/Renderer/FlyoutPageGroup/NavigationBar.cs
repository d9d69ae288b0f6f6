/*
 * Provides an Android title bar whose constructor builds one styled, centred TextView and lifts
 * the bar above sibling views. Measurement caps the bar's height at a configured value, and layout
 * stretches each child across it. The height arrives in device-independent units and is stored in
 * pixels. Measure, layout and the text's top padding each work with a 10-pixel allowance.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Controls.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup {
    public class NavigationBar : ViewGroup {
        TextView _textView;
        double _height;

        public NavigationBar(double height, Context context) : base(context) {
            // Converted once here, so OnMeasure compares it directly against pixel measure specs.
            _height = context.ToPixels(height);

            _textView = new TextView(context) {
                Gravity = GravityFlags.Center,
                TextSize = 16f
            };
            _textView.SetIncludeFontPadding(false);
            _textView.SetTextColor(global::Android.Graphics.Color.Rgb(16, 29, 50));
            _textView.Typeface =
                Typeface.CreateFromAsset(context.Assets, "NotoSansJP-Regular.otf");
            _textView.SetElevation(10f);
            _textView.SetPadding(0, 10, 0, 0);

            this.SetElevation(20f);
            this.SetZ(9999f);

            AddView(_textView);
        }

        public TextView TitleView {
            get {
                return _textView;
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            // Children are laid out only when the bar's bounds change.
            if(!changed) {
                return;
            }

            var count = ChildCount;

            for(var i = 0; i < count; i++) {
                var child = GetChildAt(i);

                // Each child spans the full width and is 10 pixels shorter than the bar, so a bar
                // 120 pixels tall gives a 110-pixel child.
                child.Layout(0, 0, r - l, b - t - 10);

                var textView = child as TextView;
                if(textView != null) {
                    // Reassigns the current text so the TextView processes it again after its
                    // bounds are set.
                    textView.Text = textView.Text;
                }
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            if(_height > 0d) {
                // The height is capped at the configured height plus 10, and the original mode is
                // kept. A 150-pixel height against a 400-pixel spec gives 160.
                heightMeasureSpec = MeasureSpec.MakeMeasureSpec(
                    Math.Min(MeasureSpec.GetSize(heightMeasureSpec), (int)_height + 10),
                    MeasureSpec.GetMode(heightMeasureSpec));
            }

            double width = double.IsPositiveInfinity(widthMeasureSpec) ? double.PositiveInfinity : Math.Max(0, MeasureSpec.GetSize(widthMeasureSpec));

            double height = double.IsPositiveInfinity(heightMeasureSpec) ? double.PositiveInfinity : Math.Max(0, MeasureSpec.GetSize(heightMeasureSpec));

            if(double.IsPositiveInfinity(widthMeasureSpec) && double.IsPositiveInfinity(heightMeasureSpec)) {
                SetMeasuredDimension(0, 0);
            }

            SetMeasuredDimension((int)width, (int)height);
        }
    }
}
