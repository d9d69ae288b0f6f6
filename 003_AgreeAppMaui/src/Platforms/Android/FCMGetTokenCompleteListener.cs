/*
 * Ignores failed or incomplete tasks; otherwise the task result, converted to text (or null), goes
 * to NotificationHelper.SetToken.
 */
using Android.Gms.Tasks;
using Android.OS;
using Java.Lang;

namespace AgreeAppMaui.Platforms.Android;

internal class FCMGetTokenCompleteListener : Java.Lang.Object,IOnCompleteListener
{
	public void OnComplete(global::Android.Gms.Tasks.Task task)
	{
		if (task.IsSuccessful && task.IsComplete)
		{
			NotificationHelper n = new NotificationHelper();
			n.SetToken(task.Result?.ToString());
		}
	}
}
