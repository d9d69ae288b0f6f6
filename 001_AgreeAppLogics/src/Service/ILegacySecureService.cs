/*
 * Migrates secure stored data in two ways; the second way takes an optional key list, null by
 * default, and a remove-all switch, false by default.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service;

public interface ILegacySecureService
{
    Task MigrateDataSecure();
    
    Task MigrateDataSecureNotUseDefineKey(List<string> keysNotDefine = null, bool isRemoveAllKeys = false);
}
