/*
 * Reads the saved "Language" value from the storage service resolved through Ioc, blocking on the
 * async read each time the property is read.
 */
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Util;

public class LanguageUtil
{
    public static string? CurrentLanguage => GetCurrentLanguageConfig().Result;

    private static async Task<string?> GetCurrentLanguageConfig()
    {
        var storageService = Ioc.Current.Resolve<IStorageService>();
        return await storageService.GetAsync<string>("Language");
    }
}
