namespace AgreeApp.Logics.Models;

/// <summary>
/// Result of a login attempt, with an error code on failure.
/// </summary>
public class LoginState
{
    /// <summary>
    /// 成功可否
    /// </summary>
    public bool IsSucceeded { get; set; }

    /// <summary>
    /// エラーコード
    /// </summary>
    public string ErrorCode { get; set; }
}
