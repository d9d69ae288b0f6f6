/*
 * Crashlytics wrapper: turns collection on or off, sets the user id and custom keys, logs
 * messages, records exceptions, optionally with custom key-value pairs, and sends reports.
 */
using System;
using System.Collections.Generic;

namespace AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics
{
    public interface ICrashlyticsService
    {
        void SetCrashlyticsCollectionEnabled(bool enabled);
        void SetUserId(string identifier);
        void SetCustomKey(string key, string value);
        void Log(string message);
        void RecordException(Exception exception);
        void RecordExceptionWithCustomKeys(Exception exception, IDictionary<string, string> customKeysAndValues);
        void SendReport();
    }
}
