using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 送信者情報 in edit mode (reached from the final confirmation).
/// </summary>
public class TemplateSenderInfoEditPage : TemplateSenderInfoPage
{
    public TemplateSenderInfoEditPage(IPlatformInfoService platformInfoService) : base(platformInfoService)
    {
    }
}
