/*
 * Format checks on entered text; each check returns false on null or empty input before any
 * matching.
 */
using System.Text.RegularExpressions;

namespace AgreeApp.Views.Util;

/// <summary>
/// 入力値の形式チェック
/// </summary>
public static class ValidationUtil
{
    private static readonly Regex EmailRegex = new(@"^[A-Za-z0-9.!#$%&'*+/=?^_`{|}~-]+@[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)+$");

    /// <summary>携帯電話番号（0 から始まる半角数字 10〜11 桁、ハイフンなし）</summary>
    private static readonly Regex PhoneRegex = new(@"^0\d{9,10}$");

    /// <summary>
    /// ASCII letters and digits only, so full-width characters fail.
    /// </summary>
    private static readonly Regex HalfWidthAlphaNumRegex = new(@"^[A-Za-z0-9]+$");

    public static bool IsValidEmailRegex(string email) => !string.IsNullOrEmpty(email) && EmailRegex.IsMatch(email);

    public static bool IsValidPhoneRegex(string phone) => !string.IsNullOrEmpty(phone) && PhoneRegex.IsMatch(phone);

    public static bool IsValidHalfWidthAlphaNum(string text) => !string.IsNullOrEmpty(text) && HalfWidthAlphaNumRegex.IsMatch(text);
}
