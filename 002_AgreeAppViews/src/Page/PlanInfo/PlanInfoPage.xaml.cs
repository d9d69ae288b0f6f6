/*
 * Adapts the plan information page's row layout, font sizes and image to the language stored under
 * the "Language" key. The constructor reads the safe-area inset, starts the language read, then
 * applies the rows, English font sizes and image, each keyed on the shared language field.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace AgreeApp.Views.Page.PlanInfo;

public partial class PlanInfoPage : PageBase
{
	private readonly IPlatformInfoService _platformInfoServices;
    private readonly IStorageService _storageService;
    private string _languageDevice;

    public PlanInfoPage(IPlatformInfoService platformInfoServices, IStorageService storageService)
	{
		InitializeComponent();
		_platformInfoServices = platformInfoServices;
        _storageService = storageService;

        var bottomInset = _platformInfoServices.GetSafeAreaInset();
        // A negative bottom padding extends the grid past the bottom safe area; an inset of 34
        // gives -34.
        GridContent.Padding = new Thickness(0,0,0, -bottomInset.Bottom);
        // The constructor does not await this, so the following updates see the language only if
        // the read has already finished.
        GetLanguageCurrent();
        UpdateUIMatchLanguage();
        UpdateFontSizeEng();
        UpdateSourcePlan();
    }

    private void UpdateUIMatchLanguage()
    {
        RowDefinitionCollection rowsToAssign = null;

        switch (_languageDevice)
        {
            case "en":
                rowsToAssign = Resources["rowsForEnglish"] as RowDefinitionCollection;
                break;
            case "ja":
                rowsToAssign = Resources["rowsForJapanese"] as RowDefinitionCollection;
                break;
        }

        // Any other language, or null, leaves the rows defined in XAML unchanged.
        if (rowsToAssign != null)
        {
            gridSubContent.RowDefinitions = rowsToAssign;
        }
    }

    private async void GetLanguageCurrent()
    {
        _languageDevice = await _storageService.GetAsync<string>("Language");
    }

    private void UpdateSourcePlan()
    {
        // Anything other than "en", including null, selects the default image.
        imgSourcePlan.Source =  _languageDevice == "en" ? "sourcePlanInfoEn" : "sourcePlanInfo";
    }

    private void UpdateFontSizeEng()
    {
        if (_languageDevice == "en")
        {
            lbPriceList2.FontSize = Markup.Extension.DynamicSize.CalculateSize(8);
            lbPriceList3.FontSize = Markup.Extension.DynamicSize.CalculateSize(8);
            lbValuePriceList4Sub.FontSize = Markup.Extension.DynamicSize.CalculateSize(7);
        }
    }
}
