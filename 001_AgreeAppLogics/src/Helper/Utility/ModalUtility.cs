/*
 * Runs a callback under a guard: a null action is only logged, and a thrown exception is logged
 * and then passed to onReturnException, whose result is discarded.
 */
using System;
using AgreeApp.Logics.Helper.CommonService;

namespace AgreeApp.Logics.Helper.Utility;

public static class ModalUtility
{
    public static void TriggerEvent<T>(Action eventAction, Func<Exception, T> onReturnException)
    {
        if (eventAction == null)
        {
            InAppLogHandler.Log("[ModalUtility] No event subscription was found");
            return;
        }

        try
        {
            eventAction.Invoke();
        }
        catch (Exception ex)
        {
            InAppLogHandler.HandleException(ex, LogTitle.SYSTEM, CustomMessage.CALLBACK_INVOKE_ERROR);
            // Exceptions from this handler are not caught.
            onReturnException?.Invoke(ex);
        }
    }
}
