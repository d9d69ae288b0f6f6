using System;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.Service.Interfaces.YourSign
{
  /// <summary>
  /// ValidatePassword の結果
  /// </summary>
  public enum ValidatePasswordResult
  {
    /// <summary>
    /// 認証成功
    /// </summary>
    SUCCESS = 1,
    /// <summary>
    /// ロックされているので、認証失敗
    /// </summary>
    LOCKED = 0,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_1 = -1,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_2 = -2,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_3 = -3,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_4 = -4,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_5 = -5,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_6 = -6,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_7 = -7,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_8 = -8,
    /// <summary>
    /// 認証失敗
    /// </summary>
    CAN_RETRY_9 = -9,
    /// <summary>
    /// 既にロックされているので、認証失敗
    /// </summary>
    ALREADY_LOCKED = -100,
    /// <summary>
    /// 既に壊されているので、認証失敗
    /// </summary>
    BROKEN = -200,
    /// <summary>
    /// エラー
    /// </summary>
    UNEXPECTED = int.MaxValue
  }

  /// <summary>
  /// Callback for password checks; result is the outcome and exceptionMessage carries error text.
  /// </summary>
  public delegate void ValidatePasswordDelegate(String exceptionMessage,
                                                ValidatePasswordResult result);
  /// <summary>
  /// Callback for Sign; only an exception message is passed back.
  /// </summary>
  public delegate void SignDelegate(String exceptionMessage);

  // メッセージをそのままやりとりすると文字コードが変わってしまい互換性が保てなくなる
  // のでBase64エンコードしている
  public interface IYourSignPlatformService
  {
    /// <summary>
    /// 公開鍵を返す
    /// </summary>
    /// <returns></returns>
    public string Pk { get; }

    /// <summary>
    /// ユーザーアカウントを登録する
    /// </summary>
    /// <param name="ac">アカウント</param>
    public void SetAc(string ac);

    /// <summary>
    /// サイン
    /// </summary>
    /// <returns>署名済み資料のHandle</returns>
    public string Signature { get; }

    /// <summary>
    /// ユーザーアカウント
    /// </summary>
    public PersonalInfo PersonalInfo { get; }

    /// <summary>
    /// パスワードを検証する
    /// </summary>
    /// <param name="tag">呼び出し元を区別するフラグ</param>
    /// <param name="password">パスワード</param>
    public void ValidatePasswordOfSignature(
                     Object tag, String password, ValidatePasswordDelegate @delegate);

    /// <summary>
    /// 署名する
    /// </summary>
    /// <param name="delegate"></param>
    public void Sign(SignDelegate @delegate);

    /// <summary>
    /// Returns the agreement text as a string.
    /// </summary>
    public string GetAgreement();
  }
}
