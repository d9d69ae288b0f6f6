/*
 * Code-behind for a card scan page that sizes its top and bottom rows from the platform safe-area
 * insets and ignores the back button while the view model reports swiping disabled. It exposes
 * outcome animations: success crossfades to the completed image, plays the OK sound, pauses, then
 * asks the view model to open the confirmation page. Failure shows the failed image, plays the NG
 * sound and shakes it. The reset method returns the images to their start state for another
 * attempt.
 */
using AgreeApp.Views.Page.Bases;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.MyNumber;

namespace AgreeApp.Views.Page.MyNumber;

public partial class MyNumberScanPage : PageBase
{
    readonly IPlatformInfoService _platformInfoService;
    readonly IPlaySoundService _playSoundService;

    MyNumberScanPageViewModel ViewModel => BindingContext as MyNumberScanPageViewModel;

    public MyNumberScanPage(
        IPlatformInfoService platformInfoService,
        IPlaySoundService playSoundService)
    {
        InitializeComponent();

        _platformInfoService = platformInfoService;
        _playSoundService = playSoundService;

        var safeArea = _platformInfoService.GetSafeAreaInset();
        rowSafeAreaTop.Height = DynamicSize.CalculateSize(safeArea.Top);
        // Uses a quarter of the bottom inset plus 2 before scaling, so an inset of 40 gives 12.
        rowSafeAreaBottom.Height = DynamicSize.CalculateSize((safeArea.Bottom / 4) + 2);
    }

    async void ImageScanTapped(object sender, EventArgs e)
    {
    }

    protected override bool OnBackButtonPressed()
    {
        if (ViewModel is null)
        {
            return base.OnBackButtonPressed();
        }

        // 扫描时禁用返回按键
        if (ViewModel.SwipeEnabled is false)
        {
            // Returning true consumes the press, so the page stays open during a scan.
            return true;
        }

        return base.OnBackButtonPressed();
    }

    public async Task AnimateScanSucceed()
    {
        // 获取Binding Context
        var vm = this.BindingContext as MyNumberScanPageViewModel;

        // Hides both labels and lets taps pass through the cancel label, so cancel cannot be
        // tapped during the success transition.
        lbDescriptionScan.Opacity = 0;
        lbCancelScan.Opacity = 0;
        lbCancelScan.InputTransparent = true;

        // 播放扫描成功声音
        _playSoundService.PlayNfcScanOK();

        // Both 500 ms fades run at the same time, and the pause starts only after both finish.
        await Task.WhenAll(new[]
            {
                imgScanBegin.FadeTo(0, 500, Easing.Linear),
                imgScanCompleted.FadeTo(1, 500),
            });

        // 停留0.5s 再跳转
        await Task.Delay(500);

        // 跳转扫描确认画面
        await vm.GoToMyNumberConfirm();
    }

    public async Task AnimateScanFailed()
    {
        // 读取失败显示push在画面上方 进入动画失败的动画
        // 如果原本状态为扫描开始则添加Fade动画
        if (imgScanFailed.Opacity == 0)
        {
            // Continues once the first of the two 500 ms fades completes, so the sound and shake
            // begin as the crossfade ends.
            await Task.WhenAny(new[]
            {
                imgScanBegin.FadeTo(0, 500, Easing.Linear),
                imgScanFailed.FadeTo(1, 500),
            });

            _playSoundService.PlayNfcScanNG();

            // 抖动效果
            await ShakeScanFailed();
        }
        // 如果状态已为扫描失败 想再扫一次
        else if (imgScanFailed.Opacity == 1)
        {
            // The failed image is already shown, so only the sound and shake repeat. An opacity
            // between 0 and 1, as during a fade, matches neither branch and does nothing.
            _playSoundService.PlayNfcScanNG();

            // 抖动效果
            await ShakeScanFailed();
        }
    }

    public async Task AnimateScanNotTypeBAndroid()
    {
        // Centered here and set back to Start by the reset method.
        lbDescriptionScan.HorizontalTextAlignment = TextAlignment.Center;

        await AnimateScanFailed();
    }

    // Android Only
    // 重置中间部分扫描图片的状态
    public void ResetLayoutScanAndroid()
    {
        lbDescriptionScan.HorizontalTextAlignment = TextAlignment.Start;

        // Restoring opacity 0 on the failed image sends the next failure down the fade path again.
        imgScanBegin.Opacity = 1;
        imgScanFailed.Opacity = 0;
        imgScanCompleted.Opacity = 0;
    }

    async Task ShakeScanFailed()
    {
        // Shakes with shrinking offsets of 15, 10 and 5, each step taking 50 ms, for 300 ms in
        // all.
        await this.imgScanFailed.TranslateTo(DynamicSize.CalculateSize(-15), 0, 50);
        await this.imgScanFailed.TranslateTo(DynamicSize.CalculateSize(15), 0, 50);
        await this.imgScanFailed.TranslateTo(DynamicSize.CalculateSize(-10), 0, 50);
        await this.imgScanFailed.TranslateTo(DynamicSize.CalculateSize(10), 0, 50);
        await this.imgScanFailed.TranslateTo(DynamicSize.CalculateSize(-5), 0, 50);
        await this.imgScanFailed.TranslateTo(DynamicSize.CalculateSize(5), 0, 50);
        // The last step leaves the image offset by +5, so this puts it back in place.
        imgScanFailed.TranslationX = 0;
    }
}
