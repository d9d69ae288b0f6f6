// Stand-in for the NFC reader and the individual-number card's signing library (YourSign): the card
// is a JSON file named by AGREE_CARD_FILE, e.g.
// {"personalInfo":{...},"pin":"1234","triesLeft":5,"locked":false,"agreement":"...","privateKey":"<PKCS#8 base64>"}.
// The PIN count and lock are written back; a key pair is made and kept on first use.
using System.Security.Cryptography;
using System.Text;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.YourSign;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AgreeApp.Host;

/// <summary>The card lying on the reader, read from and written back to its file.</summary>
public sealed class HostCard
{
    public const int MaxTries = 5;
    public string Path { get; }
    public JObject Data { get; }

    HostCard(string path) { Path = path; Data = JObject.Parse(File.ReadAllText(path)); }

    public static HostCard Find()
    {
        var path = HostApp.Current.Setting("AGREE_CARD_FILE");
        return string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new HostCard(path);
    }

    public RSA Key()
    {
        var rsa = RSA.Create(2048);
        if (Data["privateKey"] is { } key) rsa.ImportPkcs8PrivateKey(Convert.FromBase64String((string)key), out _);
        else { Data["privateKey"] = Convert.ToBase64String(rsa.ExportPkcs8PrivateKey()); Save(); }
        return rsa;
    }

    public void Save() => File.WriteAllText(Path, Data.ToString(Formatting.Indented));
}

/// <summary>
/// The reader finds the card when the app listens for it and someone waits for the tag, as when the
/// card is held to the phone on the scan screen.
/// </summary>
public class NfcScannerService : INfcScannerService
{
    public static readonly string[] TechList = ["android.nfc.tech.IsoDep", "android.nfc.tech.NfcB"];
    bool _listening;
    INfcScannerService.MessageReceivedEventHandler _received;

    public bool IsAvailable => true;
    public bool IsEnabled => IsAvailable;
    public event EventHandler OniOSReadingSessionCancelled;

    public event INfcScannerService.MessageReceivedEventHandler OnMessageReceived
    {
        add { _received += value; PresentCard(); }
        remove { _received -= value; }
    }

    public void StartListening() { _listening = true; PresentCard(); }
    public void StopListening() => _listening = false;
    public void InvalidateSessionOnIos(string error = null) { }

    void PresentCard() => Application.Current?.Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(300), () =>
    {
        if (_listening && _received != null && HostCard.Find() is { } card)
            _received.Invoke(card, new NfcTagTypeEventArgs(TechList));
    });
}

public class YourSignPlatformService : IYourSignPlatformService
{
    string _ac;
    bool _pinChecked;

    public string Pk => HostCard.Find() is { } card ? Convert.ToBase64String(card.Key().ExportSubjectPublicKeyInfo()) : null;
    public void SetAc(string ac) => _ac = ac;
    public string Signature { get; private set; }
    public PersonalInfo PersonalInfo => HostCard.Find()?.Data["personalInfo"]?.ToObject<PersonalInfo>();
    public string GetAgreement() => (string)HostCard.Find()?.Data["agreement"] ?? "";

    /// <summary>A right PIN resets the count; each wrong one counts down, and the last one locks the card.</summary>
    public void ValidatePasswordOfSignature(object tag, string password, ValidatePasswordDelegate @delegate)
    {
        _pinChecked = false;
        var card = HostCard.Find();
        if (card == null || tag is not HostCard) { @delegate("card not found", ValidatePasswordResult.UNEXPECTED); return; }
        if ((bool?)card.Data["locked"] == true) { @delegate(null, ValidatePasswordResult.ALREADY_LOCKED); return; }
        var tries = (int?)card.Data["triesLeft"] ?? HostCard.MaxTries;
        ValidatePasswordResult result;
        if (password == (string)card.Data["pin"]) { tries = HostCard.MaxTries; _pinChecked = true; result = ValidatePasswordResult.SUCCESS; }
        else if (--tries <= 0) { tries = 0; card.Data["locked"] = true; result = ValidatePasswordResult.LOCKED; }
        else result = (ValidatePasswordResult)(-tries);
        card.Data["triesLeft"] = tries;
        card.Save();
        @delegate(null, result);
    }

    /// <summary>Signs the account data set by SetAc (Base64, else its UTF-8 text) with the card's key.</summary>
    public void Sign(SignDelegate @delegate)
    {
        var card = HostCard.Find();
        if (card == null || !_pinChecked || _ac == null) { @delegate(card == null ? "card not found" : "PIN not verified"); return; }
        var data = new byte[_ac.Length];
        if (!Convert.TryFromBase64String(_ac, data, out var length)) data = Encoding.UTF8.GetBytes(_ac);
        else data = data[..length];
        using var key = card.Key();
        Signature = Convert.ToBase64String(key.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        @delegate(null);
    }
}
