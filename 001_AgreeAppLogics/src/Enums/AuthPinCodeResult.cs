namespace AgreeApp.Logics.Enums;

/// <summary>
/// PIN check outcome; 0 is Invalid, so the default value reads as invalid.
/// </summary>
public enum AuthPinCodeResult {
    /// <summary>
    /// In-validate pin code
    /// </summary>
    Invalid = 0,

    /// <summary>
    /// Validate pin code 
    /// </summary>
    Valid = 1
}
