/*
 * Moves values from an older SharedPreferences store into MAUI SecureStorage. The old store is the
 * private preferences file named with the package name plus ".xamarinessentials". Its values are
 * base64 text, decrypted with an AndroidKeyStore for the same alias. Each requested key is looked
 * up by its plain name or, failing that, by the lowercase-hex MD5 of that name. Found values are
 * decrypted and saved under the plain name, and the names they were stored under are collected in
 * _keysMoved. After a run, either those entries or the whole old file are removed.
 */
using Android.Content;
using AgreeApp.Logics.Extensions;
using AgreeApp.Logics.Infrastructure.Constants;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Resources.Languages;
using AgreeApp.Logics.Service;
using AgreeApp.Logics.Utilities;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    /// <summary>
    /// Use for case correct adding key
    /// </summary>
    public class LegacySecureService : ILegacySecureService
    {
        readonly string _alias = AppInfo.PackageName + ".xamarinessentials";
        readonly Context _context = Platform.AppContext;
        private AndroidKeyStore? _androidKeyStore;
        /// <summary>
        /// Names under which migrated entries were stored; the list is not cleared, so it keeps
        /// names from earlier runs on the same instance.
        /// </summary>
        List<string> _keysMoved = new List<string>();
        /// <summary>
        /// use this while implement MigrateDataSecure
        /// </summary>
        public async Task MigrateDataSecureNotUseDefineKey(List<string> keysNotDefine = null, bool isRemoveAllKeys = false)
        {
            // A null or empty list does nothing.
            if (keysNotDefine == null || keysNotDefine.Count <= 0)
            {
                return;
            }

            await MigrateSecureStorage(keysNotDefine, isRemoveAllKeys);
        }

        public async Task MigrateDataSecure()
        {
            // The fixed set of keys moved by the default migration; afterwards the old data is
            // removed entry by entry rather than cleared all at once.
            List<string> keysMigrate = new List<string>()
            {
                "LastLoginEmail",
                "Email",
                "Password",
                "Encryption",
                "EncryptionVector",
                "HadLaunched",
                "NotificationsByUsers",
                "SamlLoginId",
                "SamlToken"
            };
            await MigrateSecureStorage(keysMigrate);
        }

        internal ISharedPreferences? GetSharedPreferences()
        {
            return _context?.GetSharedPreferences(_alias, FileCreationMode.Private);
        }


        /// <summary>
        /// Migrate secure stogage
        /// </summary>
        internal async Task MigrateSecureStorage(List<string> keysMigrate, bool isClearAllOldData = false)
        {
            if (_context == null)
            {
                return;
            }

            using (var sharePref = GetSharedPreferences())
            {
                // Stops when the preferences file or its entries cannot be read; the key store is
                // created only after this check.
                if (sharePref?.All?.Keys == null)
                {
                    return;
                }

                _androidKeyStore = new AndroidKeyStore(_context, _alias, false);
                //check and migrate
                foreach (var keyMigrate in keysMigrate)
                {
                    await MigrateData(keyMigrate);
                }

                if (_keysMoved?.Count > 0)
                {
                    //Clear All Old Data Moved
                    RemoveKeysMoved(isClearAllOldData);
                }
            }
        }

        internal async Task MigrateData(string key)
        {
            using (var sharePref = GetSharedPreferences())
            {
                var keys = sharePref?.All?.Keys;
                if (keys == null || keys.Count <= 0)
                {
                    return;
                }

                string value = null;
                //check found key as name
                if (keys.Contains(key))
                {
                    _keysMoved.Add(key);

                    // Reads through Preferences with the same file name and falls back to the raw
                    // entry's string form when that returns null.
                    var dataGet = Preferences.Get(key, null, _alias);
                    if (dataGet == null)
                    {
                        dataGet = sharePref.All[key]?.ToString();
                    }

                    value = dataGet;

                    // The value is saved under the plain key even when it was found under the
                    // hashed name.
                    await SaveDatToSecureStorageMAUIAsync(key, value);
                }
                else
                {
                    //check found key as MD5Hash
                    string keyMd5 = Md5Hash(key);
                    if (keys.Contains(keyMd5))
                    {
                        _keysMoved.Add(keyMd5);

                        var dataGet = Preferences.Get(keyMd5, null, _alias);
                        if (dataGet == null)
                        {
                            dataGet = sharePref.All[keyMd5]?.ToString();
                        }

                        value = dataGet;
                        await SaveDatToSecureStorageMAUIAsync(key, value);
                    }
                }
            }
        }

        internal Task SaveDatToSecureStorageMAUIAsync(string key, string encVal)
        {
            // Skips blank keys, null values and calls made before MigrateSecureStorage has created
            // the key store.
            if (string.IsNullOrWhiteSpace(key) || encVal == null || _androidKeyStore == null)
            {
                return Task.CompletedTask;
            }

            // Invalid base64 throws here, and the exception propagates to the caller of the
            // migration.
            var encDecoy = Convert.FromBase64String(encVal);
            var decVal = _androidKeyStore.Decrypt(encDecoy);
            // The returned task completes when the SetAsync write finishes.
            return SecureStorage.Default.SetAsync(key, decVal);
        }

        internal void RemoveKeysMoved(bool isRemoveAllKeys = false)
        {
            // With isRemoveAllKeys, the whole old preferences file is cleared and committed, not
            // just the moved entries.
            if (isRemoveAllKeys)
            {
                using (var sharePref = GetSharedPreferences())
                {
                    if (sharePref == null)
                    {
                        return;
                    }

                    var editor = sharePref.Edit();
                    if (editor == null)
                    {
                        return;
                    }

                    var clear = editor.Clear();
                    if (clear == null)
                    {
                        return;
                    }

                    clear.Commit();
                }
                return;
            }

            foreach (var key in _keysMoved)
            {
                // Each key is removed in its own edit and commit; a failure is logged and the loop
                // moves on to the next key.
                try
                {
                    using (var sharePref = GetSharedPreferences())
                    {
                        sharePref?.Edit()?.Remove(key)?.Commit();
                    }
                }
                catch (Exception ex)
                {
                    Ioc.Current?.Resolve<AgreeApp.Logics.Service.Interfaces.Common.ILogService>()?.Log($"SharedPreferences remove {key} moved the error :{ex?.Message?.ToString()}", nameof(RemoveKeysMoved));
                }
            }
        }

        /// <summary>
        /// MD5 yields 16 bytes, each written as two lowercase hex digits, giving a 32-character
        /// string.
        /// </summary>
        internal string Md5Hash(string input)
        {
            StringBuilder sb = new StringBuilder();

            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));

                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
            }

            return sb.ToString();
        }
    }
}
