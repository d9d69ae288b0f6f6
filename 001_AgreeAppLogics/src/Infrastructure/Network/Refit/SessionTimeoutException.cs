/*
 * Exception subclass adding only a constructor that takes a message.
 */
using System;

namespace AgreeApp.Logics.Infrastructure.Network.Refit
{
    class SessionTimeoutException : Exception
    {
        public SessionTimeoutException(string message) : base(message)
        {
        }
    }
}
