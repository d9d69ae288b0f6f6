#nullable disable
// ReSharper disable ArrangeAttributes
using Page = AgreeApp.Views.Page;
using Prism.Navigation;
using AgreeApp.Logics.Dtos;
using AgreeApp.Logics.Dtos.Response;

namespace AgreeApp.Views.Page.DocumentDetail;

[QueryProperty("ParameterDto", "ParameterDto")]
public partial class WorkflowDetailPage : Page.Bases.PageBase
{
#region コードビハインド
    /// <summary>
    /// 遷移元から受け取るパラメータクラスのプロパティ
    /// </summary>
    public object ParameterDto { set => _logic.SetParameterDto(value); }
#endregion
}
