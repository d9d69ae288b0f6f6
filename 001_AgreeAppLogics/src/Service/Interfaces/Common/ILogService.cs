using System;
using System.Runtime.CompilerServices;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface ILogService
    {
        /// <summary>
        /// When caller is omitted, CallerMemberName fills it with the calling member's name;
        /// message defaults to null.
        /// </summary>
        void Log(string message = null, [CallerMemberName] string caller = null);
        void Log(Exception exception);
        void LogExceptionToCrashlytics(Exception exception);
    }
}
