namespace AgreeApp.Logics.Enums;

/// <summary>
/// Signature image source codes. 3 and 6 to 8 are not defined, so values must not be assumed
/// contiguous.
/// </summary>
public enum EnvelopeSignImageType
{
    /// <summary>
    /// デフォルト
    /// </summary>
    DefaultImage = 1,

    /// <summary>
    /// 登録した画像
    /// </summary>
    RegisterdImage = 2,

    /// <summary>
    /// バイナリデータ
    /// </summary>
    BinaryDataImage = 4,

    /// <summary>
    /// ユーザー登録した画像
    /// </summary>
    UserRegisteredImage = 5,

    /// <summary>
    /// 不可視署名（署名鍵）
    /// </summary>
    InvisibleSignatureImage = 9,
}
