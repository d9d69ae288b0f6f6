/*
 * Sizes the page's bottom button row as a fixed scaled height plus the device's bottom safe-area
 * inset, and once a TemplateSenderInfoPageViewModel is bound, calls its ShowLoading on the next
 * size change only.
 */
using AgreeApp.Views.Markup.Behavior;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using AgreeApp.Views.ViewModel.Request;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Views.Page.Request;

public partial class TemplateSenderInfoPage : PageBase
{
    readonly IPlatformInfoService _platformInfoService;
    private double _standardHeightBoxViewBottomShadow = Markup.Extension.DynamicSize.CalculateSize(66);
    
    public TemplateSenderInfoPage(IPlatformInfoService platformInfoService)
    {
    	InitializeComponent();
    	_platformInfoService = platformInfoService;
    	SetRowBottomButtonHeight();
    }
    
    private void SetRowBottomButtonHeight()
    {
    	var safeAreaInset = _platformInfoService.GetSafeAreaInset();
    	// The bottom inset is added on top of the standard height, so if the scaled 66 comes to 66
    	// and the inset is 34, the row height is 100.
    	rowBottomButton.Height = _standardHeightBoxViewBottomShadow + safeAreaInset.Bottom;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is TemplateSenderInfoPageViewModel)
        {
            this.SizeChanged += TemplateSenderInfoPageSizeChanged;
        }
    }

    private void TemplateSenderInfoPageSizeChanged(object? sender, EventArgs e)
    {
        (BindingContext as TemplateSenderInfoPageViewModel)!.ShowLoading();
        // Unsubscribing here means ShowLoading runs once per subscription, not again on later
        // resizes.
        this.SizeChanged -= TemplateSenderInfoPageSizeChanged;
    }
}
