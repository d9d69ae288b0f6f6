/*
 * Switches this PIN entry page between entering the card's secret number and entering the digital
 * certificate PIN. Once a matching view model is bound, the page listens for changes to its
 * VisibleEnterPin flag. When the flag changes, the page turns swipe on or off and sets the scaled
 * gap between the title and the description. The hardware back button is blocked while the flag is
 * false.
 */
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;
using AgreeApp.Views.ViewModel.MyNumber;

namespace AgreeApp.Views.Page.MyNumber;

public partial class MyNumberPasswordPage
{
    ///<summary>
    ///MyNumberPasswordPageViewModel
    ///</summary>
    private MyNumberPasswordPageViewModel ViewModel => BindingContext as MyNumberPasswordPageViewModel;

    ///<summary>
    ///PIN入力画面のインスタンスを作成する
    ///</summary>
    public MyNumberPasswordPage()
    {
        // Builds the elements declared in XAML, including rowDistanceTitleAndDescription, which
        // the change handler resizes later.
        InitializeComponent();
    }

    ///<summary>
    ///バインディングが新しいバインディングコンテキストに適用された後に呼ばれる
    ///</summary>
    protected override void OnBindingContextChanged()
    {
        // The base handling runs first, so the page's bindings take the new context before the
        // subscription below.
        base.OnBindingContextChanged();
        
        //ViewModelを取得
        var viewModel = BindingContext as MyNumberPasswordPageViewModel;
        // If the context is null or of another type, nothing is subscribed, so swipe and spacing
        // keep their current values.
        if (viewModel == null)
        {
            return;
        }

        //プロパティの変更を監視
        viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    ///<summary>
    ///プロパティの変更を監視するイベントハンドラー
    ///</summary>
    ///<param name="e">イベント引数</param>
    private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        //電子証明書PIN入力中判定プロパティ（真:電子証明書PIN入力中、偽:暗証番号入力中）の値が変更された場合
        if (e.PropertyName == nameof(ViewModel.VisibleEnterPin))
        {
            //電子証明書PIN入力中判定プロパティ（真:電子証明書PIN入力中、偽:暗証番号入力中）が偽の場合
            if (ViewModel.VisibleEnterPin == false)
            {
                //スワイプを無効化
                SwipeEnable = false;
                
                //説明テキストとの間隔を設定
                rowDistanceTitleAndDescription.Height = DynamicSize.CalculateSize(10);
                // Returning here skips the settings below, so swipe on with a gap of 3 applies
                // only when the flag is true.
                return;
            }

            //スワイプを有効化
            SwipeEnable = true;
            
            //説明テキストとの間隔を設定
            rowDistanceTitleAndDescription.Height = DynamicSize.CalculateSize(3);
        }
    }

    ///<summary>
    ///戻るボタンが押下された場合
    ///</summary>
    ///<returns>イベント抑止プロパティ</returns>
    ///<remarks>
    /// trueを返却した場合戻るボタン押下イベントを抑止する
    /// falseを返却した場合戻るボタン押下イベントを実行する
    ///</remarks>
    protected override bool OnBackButtonPressed()
    {
        //電子証明書PIN入力中判定プロパティ（真:電子証明書PIN入力中、偽:暗証番号入力中）が偽の場合
        if (ViewModel.VisibleEnterPin == false)
        {
            //戻るボタンの動作は抑止する
            return true;
        }

        //戻るボタンの動作を行う
        return base.OnBackButtonPressed();
    }
}
