namespace AgreeApp.Logics.Util;

/// <summary>
/// ログイン状態
/// </summary>
public enum TypeLogin
{
    /// <summary>
    /// TypeLogin values are numbered, so keep 0 and 1 fixed if the value is stored or sent.
    /// </summary>
    LoginNormal = 0,    // 通常ログイン（メール認証付き）
    LoginSaml = 1       // SAMLログイン
}
