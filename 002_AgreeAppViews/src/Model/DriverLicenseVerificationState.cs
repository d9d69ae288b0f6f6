namespace AgreeApp.Views.Model;

/// <summary>
/// Whether the driver's licence checks of the envelope being signed have used up their attempts.
/// </summary>
public class DriverLicenseVerificationState
{
    public static DriverLicenseVerificationState Instance { get; } = new();

    public bool IsLimitAlreadyOver { get; private set; }

    public void UpdateStateLimitAlreadyOver() => IsLimitAlreadyOver = true;

    public void Reset() => IsLimitAlreadyOver = false;
}
