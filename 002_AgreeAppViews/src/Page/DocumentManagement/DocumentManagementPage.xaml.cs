using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Util;
using AgreeApp.ViewModels.DocumentManagement;
using AgreeApp.Views.Page.Bases;
using Prism.DryIoc;
using Prism.Ioc;

namespace AgreeApp.Views.Page.DocumentManagement;

public partial class DocumentManagementPage : PageBase
{
}
