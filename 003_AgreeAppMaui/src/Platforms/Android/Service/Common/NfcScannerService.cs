using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Nfc;
using Microsoft.Maui.ApplicationModel;
using AgreeApp.Logics.Service.Interfaces.Common;
using AOS = Android.OS;

namespace AgreeAppMaui.Platforms.Android.Service.Common;

/// <summary>
/// Tags reach the app through foreground dispatch to the current activity, and HandleNewIntent
/// turns those intents into OnMessageReceived events.
/// </summary>
public class NfcScannerService : INfcScannerService
{
    private readonly NfcAdapter _nfcAdapter;

    public NfcScannerService()
    {
        // Resolved once at construction and null on devices without NFC, so every member checks it
        // before use.
        _nfcAdapter = NfcAdapter.GetDefaultAdapter(CurrentContext);
    }

    private Context CurrentContext => Platform.AppContext;

    private Activity CurrentActivity => Platform.CurrentActivity;

    /// <summary>
    /// Event occurs when a message is received
    /// </summary>
    public event INfcScannerService.MessageReceivedEventHandler OnMessageReceived;

    /// <summary>
    /// Only this class can raise it, and nothing here does, so it never fires on Android.
    /// </summary>
    public event EventHandler OniOSReadingSessionCancelled;

    /// <summary>
    /// Gets a value indicating whether Nfc is available
    /// </summary>
    public bool IsAvailable
    {
        get
        {
            // Should check permission here as well since Nfc is not available if permission is not allowed
            if (CurrentContext.CheckCallingOrSelfPermission(Manifest.Permission.Nfc) != Permission.Granted)
            {
                return false;
            }

            return _nfcAdapter != null;
        }
    }

    /// <summary>
    /// Gets a value indicating whether Nfc is enabled, always check to make sure NFC is enabled before beginning scanner session
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            // Need to call IsAvailable since it's possible for user to disable permission for NFC in settings without restarting the app, which
            // means NfcAdapter would be null, which leads to null ref exception.
            return IsAvailable && (_nfcAdapter.IsEnabled == true);
        }
    }

    public void StartListening()
    {
        if (_nfcAdapter == null) return;

        // SingleTop delivers the tag intent to the running activity instead of starting a second
        // copy of it.
        var intent = new Intent(CurrentActivity, CurrentActivity.GetType()).AddFlags(ActivityFlags.SingleTop);

        // From Android 12 (S) a PendingIntent must declare its mutability, and Mutable lets the
        // system add the tag extras to it.
        var pendingIntent = PendingIntent.GetActivity(CurrentActivity, 0, intent,
            AOS.Build.VERSION.SdkInt >= AOS.BuildVersionCodes.S ?
            PendingIntentFlags.Mutable : 0);

        var ndef = new IntentFilter("android.nfc.action.TAG_DISCOVERED");

        IntentFilter[] filters = { ndef };

        // NfcB is the only technology in the dispatch tech list.
        string[][] techLists = { new string[] { "NfcB" } };

        try
        {
            _nfcAdapter.EnableForegroundDispatch(CurrentActivity, pendingIntent, filters, techLists);
        }
        catch (Exception)
        {

        }
    }

    public void StopListening()
    {
        try
        {
            _nfcAdapter?.DisableForegroundDispatch(CurrentActivity);
        }
        catch (Exception ex)
        {

        }
    }

    internal void HandleNewIntent(Intent intent)
    {
        if (intent is null)
        {
            return;
        }

        // Only the three NFC discovery actions carry a tag, so any other intent is ignored.
        if (intent.Action != NfcAdapter.ActionTagDiscovered
            && intent.Action != NfcAdapter.ActionNdefDiscovered
            && intent.Action != NfcAdapter.ActionTechDiscovered)
        {
            return;
        }

        var tag = (intent.GetParcelableExtra(NfcAdapter.ExtraTag)) as Tag;
        var eventArgs = new NfcTagTypeEventArgs(tag.GetTechList());
        // The sender is the Tag itself, and the arguments carry its technology list.
        OnMessageReceived?.Invoke(tag, eventArgs);
    }

    /// <summary>
    /// Does nothing here; reading sessions only exist on iOS.
    /// </summary>
    public void InvalidateSessionOnIos(string error = null)
    {

    }
}
