namespace AgreeApp.Views.Page.DocumentDetail
{
    public partial class DetailSignersPage : global::AgreeApp.Views.Page.Bases.PageBase
    {
    }
}
